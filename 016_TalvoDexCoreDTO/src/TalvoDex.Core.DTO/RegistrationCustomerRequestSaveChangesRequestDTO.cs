/*
 * Persistable request that saves a customer registration request together with its images and
 * rejection reasons, recording who made the change.
 */
using Evmeria.Core.Api;
using TalvoDex.Core.DTO.Entity;

namespace TalvoDex.Core.DTO
{
    public class RegistrationCustomerRequestSaveChangesRequestDTO : QueryPersistableRequest<RegistrationCustomerRequestDTO>
    {
        /// <summary>
        /// Creates both child collections up front so callers can add images and rejection reasons
        /// without null checks.
        /// </summary>
        public RegistrationCustomerRequestSaveChangesRequestDTO() : base()
        {
            RegistrationImagesByRequestCollectionRequest = new RegistrationImagesByRequestCollectionRequestDTO();
            RegistrationReasonRejectionByCustomerRequestCollectionRequest = new RegistrationReasonRejectionByCustomerRequestCollectionRequestDTO();
        }
        public string ModifiedBy { get; set; }
        public RegistrationImagesByRequestCollectionRequestDTO RegistrationImagesByRequestCollectionRequest { get; set; }
        public RegistrationReasonRejectionByCustomerRequestCollectionRequestDTO RegistrationReasonRejectionByCustomerRequestCollectionRequest { get; set; }
    }
}
