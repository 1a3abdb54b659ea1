
namespace Evmeria.Core.Api
{
    /// <summary>
    /// Represents a BatchData Operation response data.
    /// </summary>
    public class BatchDataOperationResponse
    {
        /// <summary>
        /// Gets or sets the affected rows.
        /// </summary>
        /// <value>
        /// The affected rows.
        /// </value>
        public int AffectedRows { get; set; }
    }
}
