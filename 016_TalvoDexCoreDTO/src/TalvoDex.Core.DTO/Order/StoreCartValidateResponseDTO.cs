/*
 * Response whose payload type is StoreCartCalculatedDTO, the validated cart.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class StoreCartValidateResponseDTO : QueryResponse<StoreCartCalculatedDTO>
    { }
}
