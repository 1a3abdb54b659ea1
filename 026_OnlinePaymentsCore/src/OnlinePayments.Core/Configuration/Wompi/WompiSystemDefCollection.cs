/*
 * Lists Wompi definitions and finds one by exact, case-sensitive UserName. The first match wins,
 * and the lookup returns null if none matches.
 */
using System.Collections.Generic;
using System.Linq;

namespace OnlinePayments.Core.Configuration.Wompi;

public class WompiSystemDefCollection : List<WompiSystemDef>
{
    public WompiSystemDef this[string systemDefName] =>
        this.FirstOrDefault(s => s.UserName.Equals(systemDefName));
}
