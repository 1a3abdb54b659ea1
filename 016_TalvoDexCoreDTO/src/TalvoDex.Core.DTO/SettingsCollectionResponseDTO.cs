/*
 * Query collection response holding SettingsDTO entries.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class SettingsCollectionResponseDTO : QueryCollectionResponse<SettingsDTO>
    {
    }
}
