using System.Collections.Generic;
using System.Linq;

namespace Evmeria.Core.Configuration.Settings;

/// <summary>
/// StrategyImplementation Collection.
/// </summary>
public class StrategyImplementationCollection : List<StrategyImplementation>
{
    public StrategyImplementationCollection() {}

    public StrategyImplementationCollection(ICollection<StrategyImplementation> collection) : base(collection) {}

    /// <summary>
    /// Get a Strategy Implementation By Key.
    /// </summary>
    public StrategyImplementation this[string key] => this.FirstOrDefault(T => T.Key.Equals(key));
}
