/*
 * Sends a StoreCartDTO as the payload for validation.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class StoreCartValidateRequestDTO : QueryPersistableRequest<StoreCartDTO>
    {
    }
}
