// Stand-in for Camera.MAUI, written for TalvoDex.Mobile: this machine has no camera, so the view lists none.
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace Camera.MAUI
{
    public enum ImageFormat
    {
        JPEG
    }

    public class CameraInfo
    {
        public List<Size> AvailableResolutions { get; } = new();
    }

    public class CameraView : View
    {
        public List<CameraInfo> Cameras { get; } = new();

        public CameraInfo? Camera { get; set; }

        /// <summary>Raised once the camera list is known; this machine lists none, so it is never raised.</summary>
        public event EventHandler? CamerasLoaded;

        public Task StartCameraAsync(Size resolution = default) => Task.CompletedTask;

        public Task StopCameraAsync() => Task.CompletedTask;

        public Task<Stream?> TakePhotoAsync(ImageFormat imageFormat = ImageFormat.JPEG) => Task.FromResult<Stream?>(null);
    }
}
