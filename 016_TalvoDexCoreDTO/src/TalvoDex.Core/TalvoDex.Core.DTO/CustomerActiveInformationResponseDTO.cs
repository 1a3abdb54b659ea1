/*
 * Response that wraps one CustomerActiveInformationDTO in the QueryResponse base.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class CustomerActiveInformationResponseDTO : QueryResponse<CustomerActiveInformationDTO>
    {
    }
}
