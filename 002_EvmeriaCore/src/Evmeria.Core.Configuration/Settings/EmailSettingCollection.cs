/*
 * List of EmailSetting that adds lookup by Id.
 */
using System.Collections.Generic;
using System.Linq;

namespace Evmeria.Core.Configuration.Settings {
    public class EmailSettingCollection : List<EmailSetting>
    {
        public EmailSettingCollection() { }

        public EmailSettingCollection(IEnumerable<EmailSetting> collection) : base(collection) { }

        /// <summary>
        /// Returns the first exact, case-sensitive Id match, else null; an element with a null Id
        /// throws.
        /// </summary>
        public EmailSetting this[string id] => this.FirstOrDefault(setting => setting.Id.Equals(id));
    }
}
