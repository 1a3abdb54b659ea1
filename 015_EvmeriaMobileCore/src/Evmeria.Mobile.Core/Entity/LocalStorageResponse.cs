using Evmeria.Core.Api;
using Evmeria.Mobile.Core.Entity.Models;

namespace Evmeria.Mobile.Core.Entity;

/// <summary>
/// Local storage response
/// </summary>
public class LocalStorageResponse<TLocalEntity, TCustomEntity> : ResponseBase where TLocalEntity : LocalEntityBase where TCustomEntity : class
{
    #region Properties

    /// <summary>
    /// Gets or sets the local entity context
    /// </summary>
    public TLocalEntity? LocalEntity { get; set; }

    /// <summary>
    /// Gets or sets the custom entity context's
    /// </summary>
    public TCustomEntity? CustomEntity { get; set; }

    #endregion
}
