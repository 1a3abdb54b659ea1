/*
 * Holds one process-wide Simple Injector container behind static methods for registering and
 * resolving services, translating the Lifespan enum into Simple Injector lifestyles and back. The
 * static constructor configures the container once, before any member runs. The generic Register
 * and GetInstance overloads all funnel into the Type-based ones. GetRegistrations and
 * GetRegistration read the container's current state back out as Registration objects, using
 * GetLifespan for the reverse mapping.
 */
using Evmeria.Core.Shared.Enums;
using SimpleInjector;
using SimpleInjector.Advanced;
using SimpleInjector.Lifestyles;

namespace Evmeria.Core.IoC;

public static class DependencyLocator
{
    private static readonly Container _container;

    static DependencyLocator()
    {
        _container = new Container();

        // Scoped registrations resolve only inside an active async scope, which flows across
        // awaits.
        _container.Options.DefaultScopedLifestyle = new AsyncScopedLifestyle();

        _container.Options.ConstructorResolutionBehavior = new EvmeriaConstructorResolutionBehavior();
        // A second Register for the same service type replaces the earlier one instead of
        // throwing.
        _container.Options.AllowOverridingRegistrations = true;
        // Lets GetInstance build concrete classes that were never registered.
        _container.Options.ResolveUnregisteredConcreteTypes = true;
        _container.Options.EnableAutoVerification = false;
        _container.Options.SuppressLifestyleMismatchVerification = true;
    }

    #region Type registration/resolution

    /// <summary>
    /// Registers the specified type with the given lifespan.
    /// </summary>
    /// <remarks>https://simpleinjector.readthedocs.io/en/latest/lifetimes.html#scoped</remarks>
    public static void Register(Type serviceType, Type implementationType, Lifespan lifespan)
    {
        // Simple Injector locks the container on first resolution, so every registration must
        // happen before the first GetInstance call.
        var lifestyle = GetLifestyle(lifespan);
        _container.Register(serviceType, implementationType, lifestyle);
    }

    public static void Register(Type serviceType, object implementationInstance, Lifespan lifespan)
    {
        var lifestyle = GetLifestyle(lifespan);
        // The delegate returns the same captured object every time, so even a Transient lifespan
        // yields that single instance.
        _container.Register(serviceType, () => implementationInstance, lifestyle);
    }

    public static void Register<TService, TImplementation>(Lifespan lifespan)
    {
        Register(typeof(TService), typeof(TImplementation), lifespan);
    }

    public static void Register<TService, TImplementation>()
    {
        // Omitting the lifespan means a new instance on every resolution.
        Register<TService, TImplementation>(Lifespan.Transient);
    }

    public static TService GetInstance<TService>(Type serviceType)
    {
        return (TService)_container.GetInstance(serviceType);
    }

    public static TService GetInstance<TService>()
    {
        return GetInstance<TService>(typeof(TService));
    }

    /// <summary>
    /// Resolves by TService but casts to TImplementation; an InvalidCastException follows if the
    /// registered object is not a TImplementation.
    /// </summary>
    public static TImplementation GetInstance<TService, TImplementation>()
    {
        return GetInstance<TImplementation>(typeof(TService));
    }

    #endregion Type registration/resolution

    #region Simple Injector lifestyle mappers

    private static Lifestyle GetLifestyle(Lifespan lifespan)
    {
        // Any value other than Transient or Singleton, Unknown included, maps to Scoped.
        return lifespan switch
        {
            Lifespan.Transient => Lifestyle.Transient,
            Lifespan.Singleton => Lifestyle.Singleton,
            _ => Lifestyle.Scoped,
        };
    }

    /// <summary>
    /// Scoped and any other lifestyle come back as Unknown, so Scoped does not survive a round trip
    /// through GetLifestyle and back.
    /// </summary>
    private static Lifespan GetLifespan(Lifestyle lifestyle)
    {
        var lifespan = Lifespan.Unknown;
        // Reference comparison works because Lifestyle.Transient and Lifestyle.Singleton are
        // shared static instances.
        if (ReferenceEquals(lifestyle, Lifestyle.Transient))
        {
            lifespan = Lifespan.Transient;
        }
        else if (ReferenceEquals(lifestyle, Lifestyle.Singleton))
        {
            lifespan = Lifespan.Singleton;
        }

        return lifespan;
    }

    #endregion Simple Injector lifestyle mappers

    #region Simple Injector register extensions

    public static RegistrationCollection GetRegistrations()
    {
        var registrations = new RegistrationCollection();
        var currentRegistrations = _container.GetCurrentRegistrations();
        foreach (var current in currentRegistrations)
        {
            var lifespan = GetLifespan(current.Lifestyle);
            var registration = new Registration(current.ServiceType, current.Registration.ImplementationType, lifespan);
            registrations.Add(registration);
        }

        return registrations;
    }

    public static Registration? GetRegistration<TService>()
    {
        var currentRegistration = _container.GetRegistration(typeof(TService));
        if (currentRegistration == null)
        {
            return null;
        }
        var lifespan = GetLifespan(currentRegistration.Lifestyle);
        return new Registration(currentRegistration.ServiceType, currentRegistration.Registration.ImplementationType, lifespan);
    }

    #endregion Simple Injector register extensions
}
