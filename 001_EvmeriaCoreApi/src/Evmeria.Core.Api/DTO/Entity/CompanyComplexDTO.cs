/*
 * Company with a name and a deletion flag, whose offices and users sit in get-only collections
 * that start empty.
 */
using System;
using System.Collections.Generic;

namespace Evmeria.Core.Api.DTO.Entity
{
    public class CompanyComplexDTO
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public bool IsDeleted { get; set; }
        public ICollection<OfficeComplexDTO> Offices { get; } = new List<OfficeComplexDTO>();
        public ICollection<UserComplexDTO> Users { get; } = new List<UserComplexDTO>();
    }
}
