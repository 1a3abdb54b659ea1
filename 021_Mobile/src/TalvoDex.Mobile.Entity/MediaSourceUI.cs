/*
 * Holds the possible sources for one media item (an image, a Skia Lottie source or a toolkit
 * MediaSource), tagged with its FileType.
 */
using CommunityToolkit.Maui.Views;
using Microsoft.Maui.Controls;
using TalvoDex.Mobile.Entity.Enums;
using SkiaSharp.Extended.UI.Controls;

namespace TalvoDex.Mobile.Entity
{
    public class MediaSourceUI
    {
        public FileType FileType { get; set; }
        public ImageSource ImageSource { get; set; }
        public SKUriLottieImageSource LottieSource { get; set; }
        public MediaSource MediaSource { get; set; }
    }
}
