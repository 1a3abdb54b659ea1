/*
 * Validate-process query request typed to OrderManagerValidateProcessDTO; it adds no parameters of
 * its own.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class OrderManagerValidateProcessRequestDTO : QueryRequest<OrderManagerValidateProcessDTO>
    {
    }
}
