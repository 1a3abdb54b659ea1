/*
 * Shows a product picture loaded from the binding context's ImageFullPath, caching it in memory
 * and on disk for five days, retrying a failed load three times at 200 ms intervals, and showing
 * app-configured placeholders while loading or on failure.
 */
using FFImageLoading.Maui;

namespace TalvoDex.Mobile.Controls;

public class ProductImage : CachedImage
{
    #region Constructors

    public ProductImage()
    {
        RetryCount = 3;
        RetryDelay = 200;
        CacheType = FFImageLoading.Cache.CacheType.All;
        DownsampleToViewSize = true;
        CacheDuration = TimeSpan.FromDays(5);
        HorizontalOptions = LayoutOptions.Center;
        VerticalOptions = LayoutOptions.Center;
        LoadingPlaceholder = Services.AppSettingsHelper.LoadingImageUrl;
        ErrorPlaceholder = Services.AppSettingsHelper.ErrorImageUrl;

        SetBinding(SourceProperty, new Binding("ImageFullPath"));
    }

    #endregion
}
