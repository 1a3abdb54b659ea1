/*
 * Holds one container registration as a snapshot of its service type, implementation type and
 * lifespan, as built by DependencyLocator. RegistrationCollection is a plain list of these.
 */
using Evmeria.Core.Shared.Enums;

namespace Evmeria.Core.IoC;

public class Registration
{
    public Type ServiceType { get; }
    public Type ImplementationType { get; }
    /// <summary>
    /// Holds Unknown for scoped or any other lifestyle besides Transient and Singleton.
    /// </summary>
    public Lifespan Lifespan { get; }

    public Registration(Type serviceType, Type implementationType, Lifespan lifespan)
    {
        ServiceType = serviceType;
        ImplementationType = implementationType;
        Lifespan = lifespan;
    }
}

public class RegistrationCollection : List<Registration>
{
    public RegistrationCollection()
    {
    }

    public RegistrationCollection(IEnumerable<Registration> registrations) : base(registrations)
    {
    }
}
