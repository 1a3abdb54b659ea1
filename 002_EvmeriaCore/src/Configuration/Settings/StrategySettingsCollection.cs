using System.Collections.Generic;
using System.Linq;

namespace Evmeria.Core.Configuration.Settings;

/// <summary>
/// StrategySettings Collection.
/// </summary>
public class StrategySettingsCollection : List<StrategySettings>
{
    public StrategySettingsCollection() {}

    public StrategySettingsCollection(ICollection<StrategySettings> collection) : base(collection) {}

    /// <summary>
    /// Get a Strategy Settings By Name.
    /// </summary>
    public StrategySettings this[string key] => this.FirstOrDefault(T => T.Name.Equals(key));
}
