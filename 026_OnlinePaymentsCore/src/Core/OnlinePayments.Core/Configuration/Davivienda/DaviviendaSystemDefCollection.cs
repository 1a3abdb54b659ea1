/*
 * Lists Davivienda definitions and finds one by exact, case-sensitive UserName. The first match
 * wins, and the lookup returns null if none matches.
 */
using System.Collections.Generic;
using System.Linq;

namespace OnlinePayments.Core.Configuration.Davivienda;

public class DaviviendaSystemDefCollection  : List<DaviviendaSystemDef>
{
    public DaviviendaSystemDef this[string systemDefName] =>
        this.FirstOrDefault(s => s.UserName.Equals(systemDefName));
}
