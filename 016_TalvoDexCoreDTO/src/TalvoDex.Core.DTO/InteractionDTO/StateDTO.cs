/*
 * Carries one state record with its country key, code, name and soft-delete flag, plus links to
 * its country and its cities.
 */
using TalvoDex.Core.Shared.Enums;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace TalvoDex.Core.DTO
{
    public class StateDTO
    {
        public Guid Id { get; set; }
        public Guid CountryId { get; set; }
        public string Code { get; set; }

        public string Name { get; set; }
        public bool IsDeleted { get; set; }

        public StateDTO()
        {
            // City starts as an empty list, so cities can be added or enumerated without a null
            // check; Country stays null until assigned.
            this.City = new List<CityDTO>();
        }

        public virtual CountryDTO Country { get; set; }
        public virtual ICollection<CityDTO> City { get; set; }
    }
}
