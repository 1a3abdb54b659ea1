
namespace Evmeria.Core.Api
{
    /// <summary>
    /// Represents a query response class.
    /// </summary>
    public class BigQueryResponse
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BigQueryResponse"/> class.
        /// </summary>
        public BigQueryResponse()
        {
            Table = new BigQueryDataTable();
        }

        /// <summary>
        /// Gets or sets the table response.
        /// </summary>
        /// <value>
        /// The table response.
        /// </value>
        public BigQueryDataTable Table { get; set; }
    }
}
