namespace Evmeria.Core.Shared;

/// <summary>
/// The platform the application runs on: it names the system definition that requests carry.
/// </summary>
public interface IPlatformService
{
    Guid SystemDefId { get; }
}
