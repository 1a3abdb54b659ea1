/*
 * Query response wrapping a UimessageUserDTO; it adds no members.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class UimessageUserResponseDTO : QueryResponse<UimessageUserDTO>
    {
    }
}
