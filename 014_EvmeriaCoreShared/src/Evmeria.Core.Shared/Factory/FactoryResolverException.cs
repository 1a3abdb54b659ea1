/*
 * Thrown when a factory is asked for an instance without any resolver set.
 */
namespace Evmeria.Core.Shared.Factory;

public class FactoryResolverException : System.Exception
{
    public FactoryResolverException(string message) : base(message) { }
}
