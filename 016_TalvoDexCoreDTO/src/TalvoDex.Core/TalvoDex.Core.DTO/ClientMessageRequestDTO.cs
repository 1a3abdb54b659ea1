/*
 * Empty query request whose generic argument is SettingsDTO, not ClientMessageDTO.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class ClientMessageRequestDTO : QueryRequest<SettingsDTO>
    {
    }
}
