namespace Evmeria.Core.Configuration.Settings;

/// <summary>
/// Evmeria Strategy Settings.
/// </summary>
public class StrategySettings
{
    /// <summary>
    /// Collection of Implementations
    /// </summary>
    public StrategyImplementationCollection Implementations { get; set; } = new StrategyImplementationCollection();

    /// <summary>
    /// Strategy Name
    /// </summary>
    public string? Name { get; set; }
}
