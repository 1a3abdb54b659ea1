
namespace Evmeria.Core.Api
{
    /// <summary>
    /// Represents an Advance Query Request
    /// </summary>
    public class BigQueryRequest
    {
        /// <summary>
        /// Gets or sets the connection key.
        /// </summary>
        /// <value>The connection key.</value>
        public string ConnectionKey { get; set; }

        /// <summary>
        /// Gets or sets the sentence key to execute at Query Catalog Settings.
        /// </summary>
        /// <value>
        /// The query key.
        /// </value>
        public string QueryKey { get; set; }

        /// <summary>
        /// Gets or sets the List of parameters.
        /// </summary>
        /// <value>
        /// The parameters.
        /// </value>
        public BigQueryParameterCollection Parameters { get; set; }
    }
}
