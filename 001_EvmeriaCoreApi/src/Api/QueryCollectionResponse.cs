using System.Collections.Generic;

namespace Evmeria.Core.Api
{
    /// <summary>
    /// Represents a query response class. Accepts a generic type that represents an entity to assign the response to.
    /// </summary>
    public class QueryCollectionResponse<TEntityResponse> : ResponseBase where TEntityResponse : class
    {
        /// <summary>
        /// Gets or sets the collection response.
        /// </summary>
        /// <value>
        /// The collection response.
        /// </value>
        public ICollection<TEntityResponse> EntityCollection { get; set; }
    }
}
