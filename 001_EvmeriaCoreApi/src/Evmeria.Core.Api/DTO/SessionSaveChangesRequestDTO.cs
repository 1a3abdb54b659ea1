using Evmeria.Core.Api.DTO.Entity;
using Evmeria.Core.Shared.Metadata;

namespace Evmeria.Core.Api.DTO
{
    public class SessionSaveChangesRequestDTO : QueryPersistableRequest<SessionDTO>
    {
    }
}
