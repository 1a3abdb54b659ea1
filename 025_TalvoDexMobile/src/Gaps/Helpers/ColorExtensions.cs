using Microsoft.Maui.Graphics;

namespace TalvoDex.Mobile.Shared;

/// <summary>
/// Gap (missing from the first commit): Xamarin.Forms' Color.IsDefault, which the view models still call on the primary
/// colour handed to them by navigation: true when no colour was given (the empty colour, all channels zero).
/// </summary>
public static class ColorExtensions
{
    public static bool IsDefault(this Color color)
        => color is null || (color.Red == 0 && color.Green == 0 && color.Blue == 0 && color.Alpha == 0);
}
