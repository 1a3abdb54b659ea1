using Evmeria.Core.Shared.Enums;

namespace Evmeria.Core.Api
{
    /// <summary>
    /// Represents a Query Persistable Base Request.
    /// </summary>
    public class QueryPersistableRequestBase : PayloadBase
    {
        /// <summary>
        /// Gets or sets the exclude properties.
        /// </summary>
        /// <value>
        /// The exclude properties.
        /// </value>
        public string[] ExcludeProperties { get; set; }
        /// <summary>
        /// Gets or sets the type of the query persistable action.
        /// </summary>
        /// <value>
        /// The type of the query persistable action.
        /// </value>
        public QueryPersistableAction QueryPersistableAction { get; set; }
     }
}
