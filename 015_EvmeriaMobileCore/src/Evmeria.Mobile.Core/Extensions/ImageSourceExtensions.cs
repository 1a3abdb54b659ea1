using Microsoft.Maui.Controls;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Evmeria.Mobile.Core.Extensions;

public static class ImageSourceExtensions
{
    /// <summary>
    /// Get an image array from a <see cref="ImageSource"/>
    /// </summary>
    /// <param name="imageSource">Image source to get image from</param>
    /// <returns>Image byte array</returns>
    public static byte[] GetImageArray(this ImageSource imageSource)
    {
        byte[] imageArray;
        var ss = (StreamImageSource)imageSource;

        var cancellationToken = System.Threading.CancellationToken.None;
        var task = ss.Stream(cancellationToken);
        var stream = task.Result;

        using (var memoryStream = new MemoryStream())
        {
            stream!.CopyTo(memoryStream);
            imageArray = memoryStream.ToArray();
        }

        return imageArray;
    }
}
