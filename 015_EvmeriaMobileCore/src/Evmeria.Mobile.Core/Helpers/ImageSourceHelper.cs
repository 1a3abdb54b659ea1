using Microsoft.Maui.Controls;

namespace Evmeria.Mobile.Core.Helpers;

/// <summary>
/// Helps you to manage with the <see cref="ImageSource"/> instance.
/// </summary>
public static class ImageSourceHelper
{
    ///<inheritdoc/>
    public static ImageSource GetImageFromResource<TAssembly>(string imageName) => ImageSource.FromResource(imageName, typeof(TAssembly));
}
