/*
 * Describes one image attached to a registration customer request: its name, URL, type code and
 * deleted flag.
 */
using System;

namespace TalvoDex.Core.DTO.Entity
{
    public class RegistrationImagesByRequestDTO
    {
        public Guid Id { get; set; }
        /// <summary>
        /// Holds the owning request's id, while the property below can carry the full request
        /// object.
        /// </summary>
        public Guid RegistrationCustomerRequestId { get; set; }
        public string Name { get; set; }
        public string Url { get; set; }
        public string ImageTypeCode { get; set; }
        public bool IsDeleted { get; set; }

        public RegistrationCustomerRequestDTO RegistrationCustomerRequest { get; set; }
    }
}
