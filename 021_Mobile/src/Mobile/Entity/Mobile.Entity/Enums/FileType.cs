/*
 * Media kinds with Undefined as the zero default; Image is 1, Video 2 and Lottie 3.
 */
namespace TalvoDex.Mobile.Entity.Enums
{
    public enum FileType
    {
        Undefined,
        Image,
        Video,
        Lottie
    }
}
