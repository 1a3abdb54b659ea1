/*
 * Reflection lookups over ContentBySupplierContentTypeEnum. Each method walks the enum's values,
 * fetches each member by name and reads the ContentBySupplierContentTypeAttribute on it. It then
 * filters by content kind, activity, style code or kind name. Nothing is cached, so every call
 * repeats the reflection. Each enum member must carry the attribute: for a member without it,
 * GetCustomAttribute yields null and the following property read throws.
 */
using TalvoDex.Core.Shared.Attributes;
using System.Linq;
using System.Reflection;
using TalvoDex.Core.Shared.Enums;

namespace TalvoDex.Core.Shared.Helpers
{
    public static class ContentBySupplierContentTypeHelper
    {
        /// <summary>
        /// Collects the style codes of active entries of the given kind, in Enum.GetValues order;
        /// an empty list means none match. For example, passing Video returns only the codes of
        /// active members tagged Video, and inactive Video members are skipped.
        /// </summary>
        public static List<string> GetActiveContentBySupplierContentTypeBasedOnType(ContentBySupplierContentTypeAttribute.ContentTypeEnum contentType)
        {
            List<string> result = new List<string>();
            MemberInfo[] info;

            foreach (ContentBySupplierContentTypeEnum styleCode in Enum.GetValues(typeof(ContentBySupplierContentTypeEnum)))
            {
                info = styleCode.GetType().GetMember(styleCode.ToString());
                var contentBySupplierInfo = info.First().GetCustomAttribute<ContentBySupplierContentTypeAttribute>();

                if (contentBySupplierInfo.ContentType == contentType && contentBySupplierInfo.IsActive)
                {
                    result.Add(contentBySupplierInfo.StyleCode);
                }
            }

            return result;
        }


        /// <summary>
        /// Applies the same kind-and-active filter as the method above but returns the attribute
        /// objects, so callers also get the texts and flags.
        /// </summary>
        public static List<ContentBySupplierContentTypeAttribute> GetActiveContentBySupplierContentTypeInfoBasedOnType(ContentBySupplierContentTypeAttribute.ContentTypeEnum contentType)
        {
            List<ContentBySupplierContentTypeAttribute> result = new List<ContentBySupplierContentTypeAttribute>();
            MemberInfo[] info;

            foreach (ContentBySupplierContentTypeEnum styleCode in Enum.GetValues(typeof(ContentBySupplierContentTypeEnum)))
            {
                info = styleCode.GetType().GetMember(styleCode.ToString());
                var contentBySupplierInfo = info.First().GetCustomAttribute<ContentBySupplierContentTypeAttribute>();

                if (contentBySupplierInfo.ContentType == contentType && contentBySupplierInfo.IsActive)
                {
                    result.Add(contentBySupplierInfo);
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the first attribute whose StyleCode equals styleCode in lower case, whether it
        /// is active or not. Stored codes must be lower case to match: the input "Banner" is
        /// compared as "banner". A null styleCode throws on ToLower. With no match it returns a new
        /// default attribute rather than null, with an empty code, active set to true and kind
        /// Empty.
        /// </summary>
        public static ContentBySupplierContentTypeAttribute GetContentBySupplierContentTypeInfoBasedOnStyleCode(string styleCode)
        {
            var result = new ContentBySupplierContentTypeAttribute();
            MemberInfo[] info;

            foreach (ContentBySupplierContentTypeEnum value in Enum.GetValues(typeof(ContentBySupplierContentTypeEnum)))
            {
                info = value.GetType().GetMember(value.ToString());
                var contentBySupplierInfo = info.First().GetCustomAttribute<ContentBySupplierContentTypeAttribute>();

                if (contentBySupplierInfo.StyleCode == styleCode.ToLower())
                {
                    return contentBySupplierInfo;
                }
            }
            
            return result;
        }

        /// <summary>
        /// Compares the kind's enum name exactly and case-sensitively, so "Image" matches but
        /// "image" does not. Returns the first such entry even if it is inactive, and otherwise the
        /// same default attribute as the method above.
        /// </summary>
        public static ContentBySupplierContentTypeAttribute GetContentBySupplierContentTypeInfoBasedOnContentType(string type)
        {
            var result = new ContentBySupplierContentTypeAttribute();
            MemberInfo[] info;

            foreach (ContentBySupplierContentTypeEnum value in Enum.GetValues(typeof(ContentBySupplierContentTypeEnum)))
            {
                info = value.GetType().GetMember(value.ToString());
                var contentBySupplierInfo = info.First().GetCustomAttribute<ContentBySupplierContentTypeAttribute>();

                if (contentBySupplierInfo.ContentType.ToString() == type)
                {
                    return contentBySupplierInfo;
                }
            }
            
            return result;
        }

        /// <summary>
        /// Returns the member's style code, or an empty string when its attribute is marked
        /// inactive.
        /// </summary>
        public static string GetActiveContentBySupplierContentTypeStyleCode(ContentBySupplierContentTypeEnum contentType)
        {
            var memberInfo = contentType.GetType().GetMember(contentType.ToString());
            var contentBySupplierInfo = memberInfo.First().GetCustomAttribute<ContentBySupplierContentTypeAttribute>();

            if (!contentBySupplierInfo.IsActive)
            {
                return string.Empty;
            }

            return contentBySupplierInfo.StyleCode;
        }

    }
}
