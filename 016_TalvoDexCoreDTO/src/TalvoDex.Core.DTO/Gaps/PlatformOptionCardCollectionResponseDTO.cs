/*
 * Collection query response typed to PlatformOptionCardDTO, adding no members.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class PlatformOptionCardCollectionResponseDTO : QueryCollectionResponse<PlatformOptionCardDTO>
    {
    }
}
