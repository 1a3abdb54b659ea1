/*
 * Sign-up validation input: the identification type and number, email and password, the branch
 * office reference code, and the state and city Guids.
 */
using System;

namespace TalvoDex.Core.DTO
{
    public class CustomerSignUpValidationRequestDTO
    {
        public IdentificationTypeDTO IdentificationType { get; set; }

        public string Email { get; set; }

        public string Password { get; set; }

        public string Identification { get; set; }

        public string BranchOfficeReferenceCode { get; set; }
        public Guid StateId { get; set; }
        public Guid CityId { get; set; }
    }
}
