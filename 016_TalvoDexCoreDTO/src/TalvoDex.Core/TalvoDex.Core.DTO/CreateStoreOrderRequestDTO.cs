/*
 * Persistable query request whose payload type is StoreCartDTO; it adds no members.
 */
using Evmeria.Core.Api;
using TalvoDex.Core.DTO;
using System.ComponentModel.DataAnnotations;
using System.Security.Claims;

namespace TalvoDex.Core.DTO
{
    public class CreateStoreOrderRequestDTO : QueryPersistableRequest<StoreCartDTO>
    {
    }
}
