using System.Collections.Generic;
using System.Linq;


namespace Evmeria.Core.Api
{
    /// <summary>
    /// Collection of every datagrid cell.
    /// </summary>
    public class BigQueryCellCollection : List<BigQueryCell>
    {
        #region Constructor(s)

        /// <summary>
        /// Initializes a new instance of the <see cref="BigQueryCellCollection"/> class that is empty and has the default initial
        /// capacity.
        /// </summary>
        public BigQueryCellCollection()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BigQueryCellCollection"/> class that contains elements copied from the
        /// specified collection and has sufficient capacity to accommodate the number of elements copied.
        /// </summary>
        /// <param name="collection">The collection whose elements are copied to the new list.</param>
        public BigQueryCellCollection(IEnumerable<BigQueryCell> collection) : base(collection)
        {
        }

        #endregion Constructor(s)

        #region Indexers

        public BigQueryCell this[string key] => this.FirstOrDefault(a => a.Field.Equals(key));

        #endregion Indexers
    }
}
