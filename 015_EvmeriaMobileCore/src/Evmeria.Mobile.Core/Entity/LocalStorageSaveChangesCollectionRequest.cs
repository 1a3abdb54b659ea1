using Evmeria.Mobile.Core.Enums;
using System.Collections.Generic;

namespace Evmeria.Mobile.Core.Entity;
/// <summary>
/// Local storage saveChanges request
/// </summary>
public class LocalStorageSaveChangesCollectionRequest<TCustomEntity> : LocalStorageSaveChangesRequestBase where TCustomEntity : class
{
    #region Properties

    /// <summary>
    /// Gets or sets the local storage mode
    /// </summary>
    public LocalStorageModeEnum LocalStorageMode { get; set; }

    /// <summary>
    /// Gets or sets the custom entity container collection
    /// </summary>
    public ICollection<TCustomEntity> CustomEntityCollection { get; set; } = new List<TCustomEntity>();

    #endregion
}
