/*
 * Collection query response typed to PlatformFunctionalityDTO, adding no members.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class PlatformFunctionalityCollectionResponseDTO : QueryCollectionResponse<PlatformFunctionalityDTO>
    {
    }
}
