/*
 * Query request typed to SecurityCodeDTO, with no members of its own.
 */
using Evmeria.Core.Api.DTO.Entity;

namespace Evmeria.Core.Api.DTO
{
    public class SecurityCodeRequestDTO : QueryRequest<SecurityCodeDTO>
    {
    }
}
