/*
 * List of SqlCommand; the second constructor copies an existing collection.
 */
using System.Collections.Generic;

namespace Evmeria.Core.Configuration.Settings
{
    public class SqlCommandCollection : List<SqlCommand>
    {
        public SqlCommandCollection() { }

        public SqlCommandCollection(ICollection<SqlCommand> collection) : base(collection) { }
    }
}
