/*
 * Holds the evidence entries of one provider setting.
 */
using System.Collections.Generic;

namespace Evmeria.Core.Configuration.Settings
{
    public class ConnectEvidenceCollection : List<ConnectEvidenceSetting>
    {
    }
}
