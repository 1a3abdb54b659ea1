using System;

namespace Evmeria.Mobile.Core.Entity;

/// <summary>
/// Azure Notification Hub Settings
/// </summary>
public class AzureNotificationHubSettings
{
    #region Properties

    /// <summary>
    /// Gets or sets the Connection String
    /// </summary>
    public string? ConnectionString { get; set; }

    /// <summary>
    /// Gets or sets the Hub Name
    /// </summary>
    public string? HubName { get; set; }

    /// <summary>
    /// Gets or sets the Channel id
    /// </summary>
    public string? ChannelId { get; set; }

    /// <summary>
    /// Gets or sets the Channel Name
    /// </summary>
    public string? ChannelName { get; set; }

    /// <summary>
    /// Gets or sets the Channel Description
    /// </summary>
    public string? ChannelDescription { get; set; }

    #endregion
}
