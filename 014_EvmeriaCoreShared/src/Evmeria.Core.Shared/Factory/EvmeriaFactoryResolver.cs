/*
 * A keyed resolver contract that takes extra arguments, plus a scope enum where None equals
 * Transient.
 */
namespace Evmeria.Core.Shared.Factory;

public interface IFactoryResolver<TKey, TInstance>
{
    TInstance Resolve(TKey key, params object[] parameters);
}

public enum Scope
{
    Transient,
    Singleton,
    None = Transient
}
