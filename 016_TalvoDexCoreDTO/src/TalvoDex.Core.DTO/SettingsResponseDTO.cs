/*
 * Query response carrying one SettingsDTO.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class SettingsResponseDTO : QueryResponse<SettingsDTO>
    {
    }
}
