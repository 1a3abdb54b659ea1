
namespace Evmeria.Core.Api
{
    /// <summary>
    /// Represents every datagrid row.
    /// </summary>
    public class BigQueryRow
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BigQueryRow"/> class.
        /// </summary>
        public BigQueryRow()
        {
            CellCollection = new BigQueryCellCollection();
        }

        /// <summary>
        /// Gets or sets the row index.
        /// </summary>
        /// <value>The row index.</value>
        public int Index { get; set; }

        /// <summary>
        /// Gets or sets the cell collection.
        /// </summary>
        /// <value>The cell collection.</value>
        public BigQueryCellCollection CellCollection { get; set; }
    }
}
