/*
 * Base for keyed factories: a key is turned into a Type by Resolver or ResolverExpression, the
 * type is resolved through DependencyLocator, and any parameters are pushed into instances
 * implementing IProcessParameters. A subclass must set one of the two resolvers, for example in
 * its constructor, before GetInstance is called. Any scope other than Scope.None caches the
 * instance per key in _dependencyContainer. Every call runs under one write lock, so calls are
 * serialized.
 */
using Evmeria.Core.Shared;
using Evmeria.Core.Shared.Factory;

namespace Evmeria.Core.IoC;

public abstract class IoCFactory<TKey, TInstance>
{
    private readonly ReaderWriterLockSlim _readerWriterLock;
    private readonly Container<TKey> _dependencyContainer;
    protected IIoCFactoryResolver<TKey>? Resolver { get; set; }
    protected Func<TKey, Type>? ResolverExpression { get; set; }

    protected IoCFactory()
    {
        _dependencyContainer = new Container<TKey>();
        // Recursion support lets a resolution re-enter GetInstance on the same factory from the
        // same thread without deadlocking.
        _readerWriterLock = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);
    }

    public virtual TInstance GetInstance(TKey key, Container parameters)
    {
        return GetInstance(key, Scope.None, parameters);
    }

    public virtual TInstance GetInstance(TKey key, Scope scope = Scope.None, Container parameters = null)
    {
        // When both are set, Resolver takes precedence over ResolverExpression.
        if (Resolver == null && ResolverExpression == null)
        {
            throw new FactoryResolverException("The Resolver was not set, please set the Resolver or ResolverExpression instance in the constructor of the class.");
        }

        // A write lock is taken even for Scope.None, because the singleton path may fill the
        // cache.
        _readerWriterLock.EnterWriteLock();

        try
        {
            return scope switch
            {
                Scope.None => ResolveInstance(key, parameters),
                _ => ResolverSingletonInstance(key, parameters),
            };
        }
        finally
        {
            _readerWriterLock.ExitWriteLock();
        }
    }

    private TInstance ResolverSingletonInstance(TKey key, Container parameters)
    {
        // On a cache hit the parameters argument is ignored, so parameters apply only to the first
        // creation.
        if (_dependencyContainer.TryGetValue(key, out object? value))
        {
            return (TInstance)value;
        }

        var instance = ResolveInstance(key, parameters);
        // A null result is not cached, so the next call for that key tries resolution again.
        if (instance == null)
        {
            return default;
        }
        _dependencyContainer[key] = instance!;

        return instance;
    }

    private TInstance ResolveInstance(TKey key, Container parameters)
    {
        var type = Resolve(key);
        if (type == null)
        {
            return default;
        }

        var instance = DependencyLocator.GetInstance<TInstance>(type);
        // Parameters are applied only when the instance implements IProcessParameters; other
        // instances silently ignore them.
        if (parameters != null)
        {
            (instance as IProcessParameters)?.SetParameters(parameters);
        }
        return instance;
    }

    private Type? Resolve(TKey key)
    {
        Type? type;

        if (Resolver != null)
        {
            type = Resolver.Resolve(key);
        }
        else
        {
            type = ResolverExpression(key);
        }
        return type;
    }

}
