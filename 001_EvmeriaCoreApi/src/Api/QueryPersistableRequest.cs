namespace Evmeria.Core.Api
{
    public class QueryPersistableRequest<TEntityRequest> : QueryPersistableRequestBase where TEntityRequest : class
    {
        /// <summary>
        /// Gets or sets the entity request.
        /// </summary>
        /// <value>
        /// The entity.
        /// </value>
        public TEntityRequest Entity { get; set; }
    }
}
