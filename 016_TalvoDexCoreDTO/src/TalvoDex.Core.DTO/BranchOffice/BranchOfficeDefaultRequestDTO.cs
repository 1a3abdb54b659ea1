/*
 * Parameterless query request typed on SettingsDTO that declares no members of its own.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class BranchOfficeDefaultRequestDTO : QueryRequest<SettingsDTO>
    {

    }
}
