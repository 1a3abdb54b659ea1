/*
 * Persistable request typed to SessionDTO, with no members added.
 */
using Evmeria.Core.Api.DTO.Entity;

namespace Evmeria.Core.Api.DTO
{
    public class SessionSaveChangesRequestDTO : QueryPersistableRequest<SessionDTO>
    {
    }
}
