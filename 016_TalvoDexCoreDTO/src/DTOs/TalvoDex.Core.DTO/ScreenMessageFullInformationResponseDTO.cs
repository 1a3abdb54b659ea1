/*
 * Query response wrapper whose payload is a ScreenMessageFullInformationDTO.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class ScreenMessageFullInformationResponseDTO : QueryResponse<ScreenMessageFullInformationDTO>
    {
    }
}
