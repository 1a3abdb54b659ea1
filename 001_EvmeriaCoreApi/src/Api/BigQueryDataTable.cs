
namespace Evmeria.Core.Api
{
    /// <summary>
    /// Represents a generic datatable that is compatible with any RDBMS data source vendor.
    /// </summary>
    public class BigQueryDataTable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BigQueryDataTable"/> class.
        /// </summary>
        public BigQueryDataTable()
        {
            RowCollection = new BigQueryRowCollection();
        }

        /// <summary>
        /// Gets or sets the rows.
        /// </summary>
        /// <value>The row collection.</value>
        public BigQueryRowCollection RowCollection { get; set; }
    }
}
