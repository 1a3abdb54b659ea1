using Evmeria.Mobile.Core.Interfaces;

namespace Evmeria.Mobile.Core.Extensions;

/// <summary>
/// Extensions for <see cref="Color"/> instances.
/// </summary>
public static class ColorExtensions
{
    ///<inheritdoc/>
    public static Microsoft.Maui.Graphics.Color ToMauiColor(this System.Drawing.Color color) => new(color.R, color.G, color.B, color.A);

    ///<inheritdoc/>
    public static Microsoft.Maui.Graphics.Color ToMauiColor(this string color) => Microsoft.Maui.Graphics.Color.FromArgb(color);
}
