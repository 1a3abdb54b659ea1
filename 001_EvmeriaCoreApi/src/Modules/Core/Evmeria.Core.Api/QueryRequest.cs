/*
 * A paged query over TEntityRequest that carries a filter expression, includes, ordering and skip
 * and take values. The filter travels as a serialized string, while the expression object is
 * ignored by JSON and kept only in memory. The Add methods return the same instance, so calls can
 * be chained.
 */
using Evmeria.Core.Extensions;
using Evmeria.Core.Shared.Enums;
using Newtonsoft.Json;
using System;
using System.Linq.Expressions;

namespace Evmeria.Core.Api
{
    public class QueryRequest<TEntityRequest> : PagedRequest
        where TEntityRequest : class
    {
        #region Properties
        private Expression<Func<TEntityRequest, bool>> _filter;

        [JsonIgnore]
        public Expression<Func<TEntityRequest, bool>> Filter
        {
            get
            {
                try
                {
                    // Uses the expression set on this instance when there is one. Otherwise it
                    // deserializes SerializedExpression on every read, and any failure returns
                    // null, which looks the same as having no filter.
                    return _filter ?? SerializedExpression?.ToLinqExpression<Expression<Func<TEntityRequest, bool>>>();
                }
                catch
                {
                    return null;
                }
            }
            set
            {
                try
                {
                    // If serialization fails, the full exception message is stored in
                    // SerializedExpressionException and SerializedExpression keeps its earlier
                    // value. The finally block still stores the expression for use in the same
                    // process.
                    SerializedExpression = value.ToJSON();
                }
                catch (System.Exception ex)
                {
                    SerializedExpressionException = ex.GetFullExceptionMessage();
                }
                finally
                {
                    _filter = value;
                }
            }
        }

        public QueryIncludeCollection<TEntityRequest> Includes { get; set; } = new QueryIncludeCollection<TEntityRequest>();

        public QueryOrderByCollection<TEntityRequest> OrderBy { get; set; } = new QueryOrderByCollection<TEntityRequest>();

        public int? Skip { get; set; }

        public int? Take { get; set; }
        #endregion

        #region Methods

        public QueryRequest<TEntityRequest> AddInclude(Expression<Func<TEntityRequest, object>> expression)
        {
            Includes.Add(expression);
            return this;
        }

        public QueryRequest<TEntityRequest> AddOrderBy(QueryOrderByRequest<TEntityRequest> keySelector)
        {
            OrderBy.Add(keySelector);
            return this;
        }

        /// <summary>
        /// Sorts ascending by default. For example, AddOrderBy(x =&gt;
        /// x.Name).AddOrderByDescending(x =&gt; x.Id) adds two entries, the second one descending.
        /// </summary>
        public QueryRequest<TEntityRequest> AddOrderBy(Expression<Func<TEntityRequest, object>> keySelector, OrderByType orderByType = OrderByType.Ascending)
            => AddOrderBy(new QueryOrderByRequest<TEntityRequest> { OrderBy = keySelector, OrderByType = orderByType });

        public QueryRequest<TEntityRequest> AddOrderByDescending(Expression<Func<TEntityRequest, object>> keySelector)
            => AddOrderBy(keySelector, OrderByType.Descending);

        #endregion
    }
}
