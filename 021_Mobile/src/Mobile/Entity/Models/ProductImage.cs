/*
 * An immutable image entry whose values are all set once in the constructor; Index records its
 * position, because ProductUI passes the list count before each add.
 */
using System;

namespace TalvoDex.Mobile.Entity
{
    public class ProductImage : IImagePaths
    {
        public ProductImage(string imageName, string imageUrl, string defaultLoadingImageUrl, string defaultErrorImagePath, int index)
        {
            ImageName = imageName;
            ImageFullPath = imageUrl;
            LoadingImagePath = defaultLoadingImageUrl;
            ErrorImagePath = defaultErrorImagePath;
            Index = index;
        }

        public int Index { get; }
        public string ImageName { get; }
        public string ImageFullPath { get; }
        public string LoadingImagePath { get; }
        public string ErrorImagePath { get; }
    }
}
