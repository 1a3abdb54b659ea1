namespace Evmeria.Core.Shared.Enums;

public enum Lifespan
{
    Scope,
    Transient,
    Singleton
}
