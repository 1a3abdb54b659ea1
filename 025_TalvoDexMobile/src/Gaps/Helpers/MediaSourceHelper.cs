using CommunityToolkit.Maui.Views;
using Microsoft.Maui.Controls;
using SkiaSharp.Extended.UI.Controls;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Entity.Enums;

namespace TalvoDex.Mobile.Shared;

/// <summary>
/// Gap (missing from the first commit): the splash background that SplashViewModel cached on the device, as the source
/// that SplashView shows: a Lottie animation (.json), a video (.mp4, .mov) or else an image.
/// </summary>
public static class MediaSourceHelper
{
    /// <summary>
    /// A blank path gives FileType.Undefined with no source set.
    /// </summary>
    public static MediaSourceUI GetMediaSourceFromLocalPath(string localPath)
    {
        var media = new MediaSourceUI { FileType = FileType.Undefined };
        if (string.IsNullOrWhiteSpace(localPath)) return media;
        // The extension is compared in lower case, so ".MP4" plays as video. Any other extension,
        // or none, is treated as an image.
        switch (Path.GetExtension(localPath).ToLowerInvariant())
        {
            case ".json":
                media.FileType = FileType.Lottie;
                // The Lottie source takes a URI, so the path is made absolute first; a relative
                // path resolves against the current directory.
                media.LottieSource = new SKUriLottieImageSource { Uri = new Uri(Path.GetFullPath(localPath)) };
                break;
            case ".mp4":
            case ".mov":
                media.FileType = FileType.Video;
                media.MediaSource = MediaSource.FromFile(localPath);
                break;
            default:
                media.FileType = FileType.Image;
                media.ImageSource = ImageSource.FromFile(localPath);
                break;
        }
        return media;
    }
}
