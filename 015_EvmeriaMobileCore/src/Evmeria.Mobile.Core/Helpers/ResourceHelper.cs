/*
 * Reads the running application's resource dictionary by key with a typed cast, and caches three
 * theme colours when the class is first used.
 */
using Evmeria.Mobile.Core.Extensions;
using Microsoft.Maui.Graphics;
using System.Linq;

namespace Evmeria.Mobile.Core.Helpers;

/// <summary>
/// Helps you get app resources
/// </summary>
public static class ResourceHelper
{
    #region Properties

    public static Color PrimaryColor { get; }
    public static Color SecondaryColor { get; }
    public static Color TertiaryColor { get; }
    public static Color EmptyColor { get => System.Drawing.Color.Empty.ToMauiColor(); }

    #endregion

    #region Constructors

    /// <summary>
    /// Runs on first member access, so Application.Current must be set and its resources loaded;
    /// later resource changes aren't reflected.
    /// </summary>
    static ResourceHelper()
    {
        PrimaryColor = Get<Color>("PrimaryColor");
        SecondaryColor = Get<Color>("SecondaryColor");
        TertiaryColor = Get<Color>("TertiaryColor");
    }

    #endregion

    #region Methods

    /// <summary>
    /// Gets a resource from control style collection.
    /// </summary>
    public static T? Get<T>(string resourceKey)
    {
        Application.Current!.Resources.TryGetValue(resourceKey, out var result);

        // Missing keys give default; a value of another type makes the cast throw.
        return result != null ? (T)result : default;
    }

    #endregion
}
