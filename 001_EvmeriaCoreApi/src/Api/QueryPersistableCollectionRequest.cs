using System.Collections.Generic;

namespace Evmeria.Core.Api
{
    public class QueryPersistableCollectionRequest<TEntityRequest> : QueryPersistableRequestBase where TEntityRequest : class
    {
        /// <summary>
        /// Gets or sets the entity request.
        /// </summary>
        /// <value>
        /// The entity.
        /// </value>
        public ICollection<TEntityRequest> EntityCollection { get; set; }
    }
}
