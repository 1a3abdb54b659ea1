using Evmeria.Core.Configuration;
using Microsoft.Maui.Storage;

namespace Evmeria.Mobile.Core.Helpers;

/// <summary>
/// Helps you to manage with the File System.
/// </summary>
public static class FileSystemHelper
{
    #region Properties

    /// <summary>
    /// Gets the full path of the App Data Directory.
    /// </summary>
    public static string AppDataDirectory { get => Path.Combine(FileSystem.AppDataDirectory, ConfigurationManager.AppSettings.SystemName); }

    #endregion
}
