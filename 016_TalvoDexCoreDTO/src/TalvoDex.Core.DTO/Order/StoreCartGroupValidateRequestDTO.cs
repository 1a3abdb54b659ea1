/*
 * Sends a GroupStoreCartDTO as the payload for group validation.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class StoreCartGroupValidateRequestDTO : QueryPersistableRequest<GroupStoreCartDTO>
    {
    }
}
