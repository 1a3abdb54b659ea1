/*
 * Image, loading placeholder and error placeholder paths shared by image-bearing models.
 */
namespace TalvoDex.Mobile.Entity
{
    internal interface IImagePaths
    {
        string ImageFullPath { get; }
        string LoadingImagePath { get; }
        string ErrorImagePath { get; }
    }
}
