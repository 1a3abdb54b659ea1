/*
 * Process-command query request typed to OrderManagerProcessCommandDTO; it adds no parameters of
 * its own.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class OrderManagerProcessCommandRequestDTO : QueryRequest<OrderManagerProcessCommandDTO>
    {
    }
}
