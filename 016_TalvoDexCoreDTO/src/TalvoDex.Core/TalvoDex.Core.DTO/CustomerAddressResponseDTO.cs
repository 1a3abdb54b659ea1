/*
 * Response that wraps a single CustomerAddressDTO and has no members of its own.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class CustomerAddressResponseDTO : QueryResponse<CustomerAddressDTO> { }
}
