using Evmeria.Core.Api;
using Evmeria.Core.Shared.Enums;
using Evmeria.Mobile.Core.Entity.Models;
using System;
using System.Linq.Expressions;

namespace Evmeria.Mobile.Core.Entity;

/// <summary>
/// Local storage request
/// </summary>
public class LocalStorageRequest<TLocalEntity> where TLocalEntity : LocalEntityBase
{
    #region Properties

    /// <summary>
    /// Gets or sets the filter expression
    /// </summary>
    public Expression<Func<TLocalEntity, bool>>? Filter { get; set; }

    /// <summary>
    /// Gets or sets the order by collection
    /// </summary>
    public QueryOrderByCollection<TLocalEntity> OrderBy { get; set; } = new();

    /// <summary>
    /// Gets or sets the skip record count
    /// </summary>
    public int? Skip { get; set; }

    /// <summary>
    /// Gets or sets the take record count
    /// </summary>
    public int? Take { get; set; }

    #endregion

    #region Methods

    /// <summary>
    /// Makes a collection of key selectors orderby
    /// </summary>
    /// <param name="keySelector">Predicate</param>
    /// <returns>Request instance</returns>
    public LocalStorageRequest<TLocalEntity> AddOrderBy(QueryOrderByRequest<TLocalEntity> keySelector)
    {
        OrderBy.Add(keySelector);
        return this;
    }

    /// <summary>
    /// Makes a collection of key selectors orderby
    /// </summary>
    /// <param name="keySelector">Predicate</param>
    /// <param name="orderByType">ASC/DESC</param>
    /// <returns>Request instance</returns>
    public LocalStorageRequest<TLocalEntity> AddOrderBy(Expression<Func<TLocalEntity, object>> keySelector, OrderByType orderByType = OrderByType.ASC)
    {
        OrderBy.Add(new QueryOrderByRequest<TLocalEntity>
        {
            OrderBy = keySelector,
            OrderByType = orderByType,
        });

        return this;
    }

    #endregion
}
