using System;
using System.Linq;

namespace Evmeria.Core.Api
{
    public static class PagedExtensions
    {
        /// <summary>
        /// Returns a paged response of a query.
        /// </summary>
        /// <typeparam name="TEntity">The type of the entity.</typeparam>
        /// <param name="query">The query.</param>
        /// <param name="page">The page.</param>
        /// <param name="pageSize">Size of the page.</param>
        /// <returns>PagedResult&lt;TEntity&gt;.</returns>
        public static PagedResult<TEntity> GetPaged<TEntity>(this IQueryable<TEntity> query, int page, int pageSize) where TEntity : class
        {
            var result = new PagedResult<TEntity>
            {
                CurrentPage = page,
                PageSize = pageSize,
                RowCount = query.Count(),
                Successful = true
            };
            var pageCount = (double)result.RowCount / pageSize;
            result.PageCount = (int)System.Math.Ceiling(pageCount);
            var skip = (page - 1) * pageSize;
            result.Results = query.Skip(skip).Take(pageSize).ToList();
            return result;
        }
        /// <summary>
        /// Returns a paged response of a query.
        /// </summary>
        /// <typeparam name="TEntity">The type of the entity.</typeparam>
        /// <param name="query">The query.</param>
        /// <param name="pagedRequest"></param>
        /// <returns>PagedResult&lt;TEntity&gt;.</returns>
        public static PagedResult<TEntity> GetPaged<TEntity>(this IQueryable<TEntity> query, PagedRequest pagedRequest) where TEntity : class
        {
            return query.GetPaged(pagedRequest.Page, pagedRequest.PageSize);
        }
    }
}
