using System.Collections.Generic;

namespace Evmeria.Core.Api
{
    /// <summary>
    /// Collection of every datagrid row.
    /// </summary>
    public class BigQueryRowCollection : List<BigQueryRow>
    {
        #region Constructor(s)

        /// <summary>
        /// Initializes a new instance of the <see cref="BigQueryRowCollection"/> class that is empty and has the default initial
        /// capacity.
        /// </summary>
        public BigQueryRowCollection()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BigQueryRowCollection"/> class that contains elements copied from the
        /// specified collection and has sufficient capacity to accommodate the number of elements copied.
        /// </summary>
        /// <param name="collection">The collection whose elements are copied to the new list.</param>
        public BigQueryRowCollection(IEnumerable<BigQueryRow> collection) : base(collection)
        {
        }

        #endregion Constructor(s)
    }
}
