/*
 * Wraps a resolved strategy instance together with the shared response status fields.
 */
using Evmeria.Core.Api;

namespace Evmeria.Core.Patterns;

public class ResponseStrategy<TStrategy> : ResponseBase
{
    public TStrategy Strategy { get; set; }
}
