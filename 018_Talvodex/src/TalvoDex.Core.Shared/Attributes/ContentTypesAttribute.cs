/*
 * Pairs a content type string with a file extension and an image flag. No description is passed to
 * the base, so Description keeps DescriptionAttribute's default value.
 */
using System.ComponentModel;

namespace TalvoDex.Core.Shared.Attributes
{
    public class ContentTypesAttribute : DescriptionAttribute
    {
        public ContentTypesAttribute() : this(string.Empty, string.Empty) { }
        public ContentTypesAttribute(string contentType, string extention, bool isImage = false)
        {
            ContentType = contentType;
            Extention = extention;
            IsImage = isImage;
        }

        public string ContentType { get; private set; }
        public string Extention { get; private set; }
        public bool IsImage { get; private set; }
    }
}
