/*
 * Chooses the constructor Simple Injector uses: a public parameterless one when present, otherwise
 * the public one with the most parameters, and an error message when the type has no public
 * constructor.
 */
using System.Reflection;
using SimpleInjector.Advanced;

namespace Evmeria.Core.IoC;

internal class EvmeriaConstructorResolutionBehavior : IConstructorResolutionBehavior
{
    public ConstructorInfo TryGetConstructor(Type implementationType, out string errorMessage)
    {
        var constructor = implementationType.GetConstructors().FirstOrDefault(c => c.GetParameters().Length == 0);
        if (constructor == null)
        {
            // OrderByDescending is stable, so among constructors with equal parameter counts the
            // first one in GetConstructors order wins.
            constructor = implementationType.GetConstructors().OrderByDescending(c => c.GetParameters().Length).FirstOrDefault();
        }

        if (constructor == null)
        {
            errorMessage = $"No suitable constructor found for type {implementationType.Name}.";
            return null;
        }

        errorMessage = string.Empty;
        return constructor;
    }
}
