/*
 * Query request whose parameters are a SettingsDTO.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class SettingsRequestDTO : QueryRequest<SettingsDTO>
    {
    }
}
