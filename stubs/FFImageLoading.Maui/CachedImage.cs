// Stand-in for FFImageLoading.Maui (assembly FFImageLoading.Maui), written for TalvoDex.Mobile: only the members the project uses.
// Images are not downloaded, cached or drawn: Source, placeholders and cache settings are plain bindable properties. Not FFImageLoading's code.
using Microsoft.Maui.Controls;
using Microsoft.Maui.Hosting;

namespace FFImageLoading.Maui
{
    /// <summary>An image with loading/error placeholders and cache settings. Source and Aspect come from the MAUI stand-in's Image.</summary>
    public class CachedImage : Image
    {
        public static readonly BindableProperty LoadingPlaceholderProperty = BindableProperty.Create(nameof(LoadingPlaceholder), typeof(ImageSource), typeof(CachedImage), null);
        public static readonly BindableProperty ErrorPlaceholderProperty = BindableProperty.Create(nameof(ErrorPlaceholder), typeof(ImageSource), typeof(CachedImage), null);
        public static readonly BindableProperty DownsampleToViewSizeProperty = BindableProperty.Create(nameof(DownsampleToViewSize), typeof(bool), typeof(CachedImage), false);
        public static readonly BindableProperty RetryCountProperty = BindableProperty.Create(nameof(RetryCount), typeof(int), typeof(CachedImage), 3);
        public static readonly BindableProperty RetryDelayProperty = BindableProperty.Create(nameof(RetryDelay), typeof(int), typeof(CachedImage), 250);
        public static readonly BindableProperty CacheTypeProperty = BindableProperty.Create(nameof(CacheType), typeof(Cache.CacheType?), typeof(CachedImage), null);
        public static readonly BindableProperty CacheDurationProperty = BindableProperty.Create(nameof(CacheDuration), typeof(TimeSpan?), typeof(CachedImage), null);

        public ImageSource? LoadingPlaceholder { get => (ImageSource?)GetValue(LoadingPlaceholderProperty); set => SetValue(LoadingPlaceholderProperty, value); }
        public ImageSource? ErrorPlaceholder { get => (ImageSource?)GetValue(ErrorPlaceholderProperty); set => SetValue(ErrorPlaceholderProperty, value); }
        public bool DownsampleToViewSize { get => (bool)GetValue(DownsampleToViewSizeProperty)!; set => SetValue(DownsampleToViewSizeProperty, value); }
        public int RetryCount { get => (int)GetValue(RetryCountProperty)!; set => SetValue(RetryCountProperty, value); }
        public int RetryDelay { get => (int)GetValue(RetryDelayProperty)!; set => SetValue(RetryDelayProperty, value); }
        public Cache.CacheType? CacheType { get => (Cache.CacheType?)GetValue(CacheTypeProperty); set => SetValue(CacheTypeProperty, value); }
        public TimeSpan? CacheDuration { get => (TimeSpan?)GetValue(CacheDurationProperty); set => SetValue(CacheDurationProperty, value); }

        public event EventHandler<CachedImageEvents.ErrorEventArgs>? Error;

        /// <summary>STAND-IN ONLY: the host reports that the image failed to load (raises Error).</summary>
        public void SendError(Exception exception) => Error?.Invoke(this, new CachedImageEvents.ErrorEventArgs(exception));
    }

    /// <summary>An SVG image (same members as CachedImage).</summary>
    public class SvgCachedImage : CachedImage { }

    /// <summary>The event arguments of CachedImage.</summary>
    public class CachedImageEvents
    {
        public class ErrorEventArgs : EventArgs
        {
            public ErrorEventArgs(Exception exception) { Exception = exception; }
            public Exception Exception { get; }
        }
    }

    public static class MauiAppBuilderExtensions
    {
        /// <summary>Registers FFImageLoading (nothing to register in the stand-in).</summary>
        public static MauiAppBuilder UseFFImageLoading(this MauiAppBuilder builder) => builder;
    }
}

namespace FFImageLoading.Cache
{
    public enum CacheType { Memory, Disk, All, None }
}
