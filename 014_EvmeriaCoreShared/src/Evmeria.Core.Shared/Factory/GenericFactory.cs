/*
 * Builds instances by key through a resolver object or a resolver delegate. A singleton request
 * keeps the first non-null instance for each key and returns it from then on. A transient request
 * resolves anew every time.
 */
namespace Evmeria.Core.Shared.Factory;

/// <summary>
/// Creates instances by key through a resolver (or resolver expression); a singleton scope keeps one instance a key.
/// </summary>
public abstract class GenericFactory<TKey, TInstance> where TKey : notnull
{
    private readonly Dictionary<TKey, TInstance> _instances = new();

    protected IFactoryResolver<TKey, TInstance>? Resolver { get; set; }

    protected Func<TKey, object[], TInstance?>? ResolverExpression { get; set; }

    public virtual TInstance? GetInstance(TKey key, Scope scope = Scope.Transient, params object[] parameters)
    {
        if (Resolver == null && ResolverExpression == null)
        {
            throw new FactoryResolverException("The Resolver was not set, please set the Resolver or ResolverExpression instance in the constructor of the class.");
        }

        // Resolution runs inside the lock, so concurrent calls, transient ones included, wait on
        // each other.
        lock (_instances)
        {
            if (scope == Scope.Singleton && _instances.TryGetValue(key, out var instance))
            {
                return instance;
            }

            // When both are set, Resolver wins and ResolverExpression is ignored.
            var created = Resolver != null ? Resolver.Resolve(key, parameters) : ResolverExpression!(key, parameters);
            // A null result is not cached, so the next singleton call for that key resolves again.
            if (scope == Scope.Singleton && created != null)
            {
                _instances[key] = created;
            }

            return created;
        }
    }
}
