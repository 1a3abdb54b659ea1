using Evmeria.Core.Shared;

namespace TalvoDex.Mobile.Entity
{
    /// <summary>
    /// Analytics parameters
    /// </summary>
    public class AnalyticsParameters : Container { }
}
