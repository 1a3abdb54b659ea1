/*
 * List of CultureSetting; the second constructor copies an existing collection into a new list.
 */
using System.Collections.Generic;

namespace Evmeria.Core.Configuration.Settings {
    public class CultureSettingCollection : List<CultureSetting>
    {
        public CultureSettingCollection() { }

        public CultureSettingCollection(ICollection<CultureSetting> collection) : base(collection) { }
    }
}
