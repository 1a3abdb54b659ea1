// Stand-in for Camera.MAUI, written for TalvoDex.Mobile: this machine has no camera, so the view lists none and a photo is a blank frame.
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

        /// <summary>Without a camera the photo is a blank grey frame, as an uncompressed bitmap (no JPEG encoder here).</summary>
        public Task<Stream?> TakePhotoAsync(ImageFormat imageFormat = ImageFormat.JPEG)
        {
            const int side = 8, size = 54 + side * side * 4;
            var photo = new MemoryStream();
            using (var writer = new BinaryWriter(photo, System.Text.Encoding.ASCII, leaveOpen: true))
            {
                writer.Write((byte)'B'); writer.Write((byte)'M'); writer.Write(size); writer.Write(0); writer.Write(54);
                writer.Write(40); writer.Write(side); writer.Write(side); writer.Write((short)1); writer.Write((short)32);
                writer.Write(0); writer.Write(size - 54); writer.Write(2835); writer.Write(2835); writer.Write(0); writer.Write(0);
                for (var i = 0; i < side * side; i++) writer.Write(0xFF808080);
            }
            photo.Position = 0;
            return Task.FromResult<Stream?>(photo);
        }
    }
}
