/*
 * Lifetime names, where aliases share values and Unknown is minus one.
 */
namespace Evmeria.Core.Shared.Enums;

public enum Lifespan
{
    Scope,
    Transient,
    Singleton,
    Unknown = -1,
    PerRequest = Transient,
    Request = PerRequest,
    Scoped = Singleton,
    Application = Singleton
}
