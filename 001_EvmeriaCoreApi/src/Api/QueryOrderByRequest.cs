using System;
using System.Linq.Expressions;

using Evmeria.Core.Shared.Enums;

namespace Evmeria.Core.Api
{
    /// <summary>
    /// Creates a Query Order By ..
    /// </summary>
    /// <typeparam name="TEntityRequest">The type of the entity request.</typeparam>
    public class QueryOrderByRequest<TEntityRequest> where TEntityRequest : class
    {
        /// <summary>
        /// Gets or sets the order by.
        /// </summary>
        /// <value>The order by.</value>
        public Expression<Func<TEntityRequest, object>> OrderBy { get; set; }

        /// <summary>
        /// Gets or sets the type of the order by.
        /// </summary>
        /// <value>The type of the order by.</value>
        public OrderByType OrderByType { get; set; }
    }
}
