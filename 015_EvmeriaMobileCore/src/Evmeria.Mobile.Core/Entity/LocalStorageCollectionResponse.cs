using Evmeria.Core.Api;
using Evmeria.Mobile.Core.Entity.Models;
using System.Collections.Generic;

namespace Evmeria.Mobile.Core.Entity;

/// <summary>
/// Local storage response
/// </summary>
public class LocalStorageCollectionResponse<TLocalEntity, TCustomEntity> : ResponseBase where TLocalEntity : LocalEntityBase where TCustomEntity : class
{
    #region Properties

    /// <summary>
    /// Gets or sets the local entity container collection
    /// </summary>
    public ICollection<TLocalEntity> LocalEntityCollection { get; set; } = new List<TLocalEntity>();

    /// <summary>
    /// Gets or sets the custom entity container collection
    /// </summary>
    public ICollection<TCustomEntity> CustomEntityCollection { get; set; } = new List<TCustomEntity>();

    #endregion
}
