/*
 * Response whose payload type is StoreCartProductInformationDTO; it adds no members of its own.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class StoreCartProductInformationResponseDTO : QueryResponse<StoreCartProductInformationDTO>
    { }
}
