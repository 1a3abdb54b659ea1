using System.Collections.Generic;

namespace Evmeria.Core.Api
{
    /// <summary>Creates a Query Order By Collection..</summary>
    /// <typeparam name="TEntityRequest">The type of the entity request.</typeparam>
    public class QueryOrderByCollection<TEntityRequest> : List<QueryOrderByRequest<TEntityRequest>> where TEntityRequest : class
    {
        #region Constructor(s)

        /// <summary>
        /// Initializes a new instance of the <see cref="QueryOrderByCollection{TEntityRequest}" /> class that is empty and has the default
        /// initial capacity.
        /// </summary>
        public QueryOrderByCollection()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="QueryOrderByCollection{TEntityRequest}" /> class that contains elements copied from the
        /// specified collection and has sufficient capacity to accommodate the number of elements copied.
        /// </summary>
        /// <param name="collection">The collection whose elements are copied to the new list.</param>
        public QueryOrderByCollection(IEnumerable<QueryOrderByRequest<TEntityRequest>> collection) : base(collection)
        {
        }

        #endregion Constructor(s)

        /// <summary>
        /// Sets the specified key selector.
        /// </summary>
        /// <param name="keySelector">The key selector.</param>
        public QueryOrderByCollection<TEntityRequest> Set(QueryOrderByRequest<TEntityRequest> keySelector)
        {
            Add(keySelector);
            return this;
        }
    }
}
