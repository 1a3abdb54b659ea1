/*
 * Response whose payload type is TreeZoneByCustomerAddressDTO.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class TreeZoneByCustomerAddressResponseDTO : QueryResponse<TreeZoneByCustomerAddressDTO>
    {
    }
}
