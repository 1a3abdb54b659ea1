/*
 * Tags each supplier content entry with a style code, Spanish and English text, an active flag and
 * a content kind. The helper in this document scans these tags by reflection to filter entries by
 * kind and activity, or to find one by style code.
 */
using System.ComponentModel;

namespace TalvoDex.Core.Shared.Attributes
{
    public class ContentBySupplierContentTypeAttribute : DescriptionAttribute
    {
        public ContentBySupplierContentTypeAttribute() : this(string.Empty, string.Empty, string.Empty, true, ContentTypeEnum.Empty) { }
        public ContentBySupplierContentTypeAttribute(string styleCode, string descritionES, string descriptionEN, bool isActive, ContentTypeEnum contentType) : base(descriptionEN)
        {
            StyleCode = styleCode;
            DescritionES = descritionES;
            ContentType = contentType;
            IsActive = isActive;
        }

        /// <summary>
        /// Shorthand that always marks the entry active.
        /// </summary>
        public ContentBySupplierContentTypeAttribute(string styleCode, string descritionES, string descriptionEN, ContentTypeEnum type) : this(styleCode, descritionES, descriptionEN, true, type) { }

        public string StyleCode { get; private set; }
        public string DescritionES { get; private set; }
        public ContentTypeEnum ContentType { get; private set; }
        public bool IsActive { get; set; }

        public enum ContentTypeEnum
        {
            Empty,
            Undefined,
            Image,
            Video,
            Document,
            Url,
            Text,
            /// <summary>
            /// Link and PowerPoint hold the same numbers as Url and Document, so equality checks
            /// treat each pair as one kind.
            /// </summary>
            Link = Url,
            PowerPoint = Document

        }
    }
}
