using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Evmeria.Core.Api
{
    /// <summary>Creates a Query Include Collection..</summary>
    /// <typeparam name="TEntityRequest">The type of the entity request.</typeparam>
    public class QueryIncludeCollection<TEntityRequest> : List<Expression<Func<TEntityRequest, object>>>
    {
        #region Constructor(s)

        /// <summary>
        /// Initializes a new instance of the <see cref="QueryIncludeCollection{TEntityRequest}" /> class that is empty and has the default initial
        /// capacity.
        /// </summary>
        public QueryIncludeCollection()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="QueryIncludeCollection{TEntityRequest}" /> class that contains elements copied from the
        /// specified collection and has sufficient capacity to accommodate the number of elements copied.
        /// </summary>
        /// <param name="collection">The collection whose elements are copied to the new list.</param>
        public QueryIncludeCollection(IEnumerable<Expression<Func<TEntityRequest, object>>> collection) : base(collection)
        {
        }

        #endregion Constructor(s)

        /// <summary>
        /// Includes the specified property expresion.
        /// </summary>
        /// <param name="expression">The expression.</param>
        public QueryIncludeCollection<TEntityRequest> Include(Expression<Func<TEntityRequest, object>> expression)
        {
            Add(expression);
            return this;
        }
    }
}
