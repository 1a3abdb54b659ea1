using Evmeria.Mobile.Core.Enums;
using System;

namespace Evmeria.Mobile.Core.Entity;

/// <summary>
/// Local storage saveChanges base request
/// </summary>
public abstract class LocalStorageSaveChangesRequestBase
{
    #region Propeties

    /// <summary>
    /// Gets or sets the local entity id
    /// </summary>
    public Guid LocalEntityId { get; set; }

    /// <summary>
    /// Gets or sets the saveChanges status message
    /// </summary>
    public string? StatusMessage { get; set; }

    /// <summary>
    /// Gets or sets the local storage status
    /// </summary>
    public LocalStorageStatusEnum LocalStorageStatus { get; set; }

    /// <summary>
    /// Gets or sets the local storage persistable action
    /// </summary>
    public LocalStoragePersistableActionEnum LocalStoragePersistableAction { get; set; }

    /// <summary>
    /// Gets or sets the local entity extended properties
    /// </summary>
    public LocalEntityExtendedProperties? ExtendedProperties { get; set; } 

    #endregion
}
