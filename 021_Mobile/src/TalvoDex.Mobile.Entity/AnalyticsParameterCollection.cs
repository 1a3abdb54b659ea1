using System.Collections.Generic;

namespace TalvoDex.Mobile.Entity
{
    /// <summary>
    /// Collection of analytics parameters
    /// </summary>
    public class AnalyticsParameterCollection : List<AnalyticsParameters> { }
}
