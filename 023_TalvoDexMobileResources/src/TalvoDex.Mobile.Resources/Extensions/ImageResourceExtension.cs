namespace TalvoDex.Mobile.Resources;

/// <summary>
/// {Resources:ImageResource name.png}: the app image of that name.
/// </summary>
[ContentProperty(nameof(Source))]
public class ImageResourceExtension : IMarkupExtension<ImageSource>
{
    public string Source { get; set; } = string.Empty;

    public ImageSource ProvideValue(IServiceProvider serviceProvider) => ImageSource.FromFile(Source);

    object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider) => ProvideValue(serviceProvider);
}
