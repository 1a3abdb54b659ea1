namespace Evmeria.Mobile.Core.Entity;

/// <summary>
/// Local storage saveChanges request
/// </summary>
public class LocalStorageSaveChangesRequest<TCustomEntity> : LocalStorageSaveChangesRequestBase where TCustomEntity : class
{
    #region Properties

    /// <summary>
    /// Gets or sets the custom entity context
    /// </summary>
    public TCustomEntity? CustomEntity { get; set; } 

    #endregion
}
