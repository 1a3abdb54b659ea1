/*
 * Links a registration customer request to one rejection reason, with an observation text and a
 * deleted flag; both ids can come with their full related objects.
 */
using System;

namespace TalvoDex.Core.DTO.Entity
{
    public class RegistrationReasonRejectionByCustomerRequestDTO
    {
        public Guid Id { get; set; }
        public Guid RegistrationRejectionReasonId { get; set; }
        public Guid RegistrationCustomerRequestId { get; set; }
        public string Observation { get; set; }
        public bool IsDeleted { get; set; }

        public RegistrationCustomerRequestDTO RegistrationCustomerRequest { get; set; }
        public RegistrationRejectionReasonDTO RegistrationRejectionReason { get; set; }
    }
}
