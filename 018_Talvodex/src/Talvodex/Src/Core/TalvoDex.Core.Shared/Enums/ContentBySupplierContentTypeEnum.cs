/*
 * Lists the content types accepted from suppliers. Each attribute gives the extension, a Spanish
 * and an English description, and a content group. Members are numbered implicitly in declared
 * order, so each group forms a contiguous range.
 */
using TalvoDex.Core.Shared.Attributes;

namespace TalvoDex.Core.Shared.Enums
{
    public enum ContentBySupplierContentTypeEnum
    {
        /// <summary>
        /// The Image group spans PNG 0 to BMP 4.
        /// </summary>
        [ContentBySupplierContentType("png", "Extensión de imagen png", "Image extension png", type: ContentBySupplierContentTypeAttribute.ContentTypeEnum.Image)]
        PNG = 0,
        [ContentBySupplierContentType("jpg", "Extensión de imagen jpg", "Image extension jpg", type: ContentBySupplierContentTypeAttribute.ContentTypeEnum.Image)]
        JPG,
        [ContentBySupplierContentType("gif", "Extensión de imagen gif", "Image extension gif", type: ContentBySupplierContentTypeAttribute.ContentTypeEnum.Image)]
        GIF,
        [ContentBySupplierContentType("tif", "Extensión de imagen tif", "Image extension tif", type: ContentBySupplierContentTypeAttribute.ContentTypeEnum.Image)]
        TIF,
        [ContentBySupplierContentType("bmp", "Extensión de imagen bmp", "Image extension bmp", type: ContentBySupplierContentTypeAttribute.ContentTypeEnum.Image)]
        BMP,

        /// <summary>
        /// The Video group spans AVI 5 to MKV 10; adding a member inside a group shifts the value
        /// of every member that follows.
        /// </summary>
        [ContentBySupplierContentType("avi", "Extensión de video avi", "Video extension avi", type: ContentBySupplierContentTypeAttribute.ContentTypeEnum.Video)]
        AVI,
        [ContentBySupplierContentType("mp4", "Extensión de video mp4", "Video extension mp4", type: ContentBySupplierContentTypeAttribute.ContentTypeEnum.Video)]
        MP4,
        [ContentBySupplierContentType("mpeg", "Extensión de video mpeg", "Video extension mpeg", type: ContentBySupplierContentTypeAttribute.ContentTypeEnum.Video)]
        MPEG,
        [ContentBySupplierContentType("mwv", "Extensión de video mwv", "Video extension mwv", type: ContentBySupplierContentTypeAttribute.ContentTypeEnum.Video)]
        MWV,
        [ContentBySupplierContentType("mov", "Extensión de video mov", "Video extension mov", type: ContentBySupplierContentTypeAttribute.ContentTypeEnum.Video)]
        MOV,
        [ContentBySupplierContentType("mkv", "Extensión de video mkv", "Video extension mkv", type: ContentBySupplierContentTypeAttribute.ContentTypeEnum.Video)]
        MKV,

        /// <summary>
        /// PDF is 11 and the sole Document member.
        /// </summary>
        [ContentBySupplierContentType("pdf", "Extensión de documento pdf", "Document extension pdf", type: ContentBySupplierContentTypeAttribute.ContentTypeEnum.Document)]
        PDF,

        /// <summary>
        /// URL is 12 and stands for a content path, not a file extension; its first argument is the
        /// text url.
        /// </summary>
        [ContentBySupplierContentType("url", "Ruta url del contenido", "Content url path", type: ContentBySupplierContentTypeAttribute.ContentTypeEnum.Url)]
        URL,
    }
}
