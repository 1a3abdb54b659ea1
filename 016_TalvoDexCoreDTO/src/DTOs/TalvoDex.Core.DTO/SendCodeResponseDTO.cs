/*
 * Query response whose payload is the SendCodeDTO describing a sent code.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class SendCodeResponseDTO : QueryResponse<SendCodeDTO>
    {
    }
}
