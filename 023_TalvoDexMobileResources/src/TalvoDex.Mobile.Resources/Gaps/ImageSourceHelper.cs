namespace TalvoDex.Mobile.Resources.Helpers;

/// <summary>
/// Gap (missing from the first commit): the app image of a given name ("show.png"), as the
/// ImageResource markup extension gives it, for code that sets images (password eye, message icons).
/// </summary>
public static class ImageSourceHelper
{
    public static ImageSource GetImageFromResource(string imageName) => ImageSource.FromFile(imageName);
}
