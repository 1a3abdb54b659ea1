/*
 * Attribute metadata for a banner style: a style code, Spanish text in DescritionES, English text
 * as the inherited Description, an active flag and whether it is a banner or a pop-up. The values
 * are fixed where the attribute is applied and read back by reflection.
 */
using System.ComponentModel;

namespace TalvoDex.Core.Shared.Attributes
{
    public class BannerStyleInfoAttribute : DescriptionAttribute
    {
        public BannerStyleInfoAttribute() : this(string.Empty, string.Empty, string.Empty, true, BannerTypeEnum.Banner) { }
        public BannerStyleInfoAttribute(string styleCode, string descritionES, string descriptionEN, bool isActive, BannerTypeEnum bannerType) : base(descriptionEN)
        {
            StyleCode = styleCode;
            DescritionES = descritionES;
            BannerType = bannerType;
            IsActive = isActive;
        }

        /// <summary>
        /// This shorter form passes the single description as the Spanish text, the English text
        /// and the base Description, so all three read the same.
        /// </summary>
        public BannerStyleInfoAttribute(string styleCode, string view, bool isAvailable, BannerTypeEnum type, string description) : this(styleCode, description, description, isAvailable, type) { }

        public string StyleCode { get; private set; }
        public string DescritionES { get; private set; }
        public BannerTypeEnum BannerType { get; private set; }
        public bool IsActive { get; set; }

        public enum BannerTypeEnum
        {
            Banner,
            PopUp
        }
    }
}
