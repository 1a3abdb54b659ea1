/*
 * Collection response of ClientMessageDTO items that adds nothing to its QueryCollectionResponse
 * base.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class ClientMessageCollectionResponseDTO : QueryCollectionResponse<ClientMessageDTO>
    {
    }
}
