/*
 * Maps each supported file kind to a MIME type and extension through ContentTypes. Member names
 * are the lower-case extensions, so ToString on pdf, value 4, yields pdf.
 */
using TalvoDex.Core.Shared.Attributes;

namespace TalvoDex.Core.Shared.Enums
{
    public enum FileContentType
    {
        /// <summary>
        /// The third argument is true only for png, jpg, jpeg and gif.
        /// </summary>
        [ContentTypes("image/png", "png", true)]
        png = 0,
        /// <summary>
        /// jpg and jpeg share image/jpeg, so a lookup by MIME type finds two members.
        /// </summary>
        [ContentTypes("image/jpeg", "jpg", true)]
        jpg,
        [ContentTypes("image/jpeg", "jpeg", true)]
        jpeg,
        [ContentTypes("image/gif", "gif", true)]
        gif,
        [ContentTypes("application/pdf", "pdf", false)]
        pdf,
        [ContentTypes("application/vnd.ms-excel", "xls", false)]
        xls,
        [ContentTypes("application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", "xlsx", false)]
        xlsx,
        [ContentTypes("application/msword", "doc", false)]
        doc,
        [ContentTypes("application/vnd.openxmlformats-officedocument.wordprocessingml.document", "docx", false)]
        docx,
        [ContentTypes("application/xml", "xml", false)]
        xml,
        [ContentTypes("application/json", "json", false)]
        json,
        [ContentTypes("video/mp4", "mp4", false)]
        mp4,
        [ContentTypes("application/x-rar-compressed", "rar", false)]
        rar,
        [ContentTypes("application/zip", "zip", false)]
        zip
    }
}
