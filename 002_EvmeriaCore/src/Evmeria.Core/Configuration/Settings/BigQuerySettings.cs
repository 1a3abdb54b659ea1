/*
 * Holds named BigQuery query sets bound from the BigQuerySettings section. Each set pairs a
 * credential file path with its named queries, and both lists can be indexed by name.
 */
using System.Collections.Generic;
using System.Linq;

namespace Evmeria.Core.Configuration.Settings
{
    public class BigQuery
    {
        public string Name { get; set; }
        public string Query { get; set; }
    }

    public class BigQueryCollection: List<BigQuery>
    {
        public BigQueryCollection() : base() { }
        public BigQueryCollection(IEnumerable<BigQuery> collection) : base(collection) { }

        /// <summary>
        /// Returns the first query whose Name equals the key, with a case-sensitive, ordinal
        /// comparison. It returns null when nothing matches, and with duplicate names only the
        /// first one is reached.
        /// </summary>
        public BigQuery this[string key]
        {
            get
            {
                return this.FirstOrDefault(T => T.Name.Equals(key));
            }
        }
    }

    public class BigQuerySettings
    {
        public string Name { get; set; }
        public string CredentialFilePath { get; set; }
        public BigQueryCollection Queries { get; set; }
    }

   
    public class BigQuerySettingsCollection : List<BigQuerySettings>
    {
        public BigQuerySettingsCollection() : base() { }
        public BigQuerySettingsCollection(IEnumerable<BigQuerySettings> collection) : base(collection) { }
        /// <summary>
        /// Same lookup rule as BigQueryCollection: the first exact Name match, or null. An element
        /// whose Name is null, met before a match, makes Equals throw.
        /// </summary>
        public BigQuerySettings this[string key]
        {
            get
            {
                return this.FirstOrDefault(T => T.Name.Equals(key));
            }
        }
    }
}
