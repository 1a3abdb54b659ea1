/*
 * Declares one method through which an implementer receives its parameters as a Container.
 */
namespace Evmeria.Core.Shared;

public interface IProcessParameters
{
    void SetParameters(Container parameters);
}
