/*
 * Query response for a customer registration request, with flags for pending and approved status.
 */
using Evmeria.Core.Api;
using TalvoDex.Core.DTO.Entity;

namespace TalvoDex.Core.DTO
{
    public class RegistrationCustomerRequestResponseDTO : QueryResponse<RegistrationCustomerRequestDTO>
    {
        public bool StatusPending { get; set; }
        public bool StatusApproved { get; set; }
    }
}
