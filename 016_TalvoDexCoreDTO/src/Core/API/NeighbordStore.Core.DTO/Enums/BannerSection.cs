/*
 * Defines banner sections as string-keyed values in the EnumType<BannerSection> pattern, where
 * each section's identifier is its own property name. Each static getter builds a new instance on
 * every read, so two reads of Promotions give two separate objects. Whether those two objects
 * count as equal depends on how the base class compares identifiers.
 */
using Evmeria.Core.Shared.Enums;

namespace TalvoDex.Core.DTO.Enums
{
    public sealed class BannerSection : EnumType<BannerSection>
    {
        /// <summary>
        /// The constructor is public, so callers can build a section from any identifier string,
        /// not only the six names declared below.
        /// </summary>
        public BannerSection(string enumTypeId) : base(enumTypeId) { }

        public static BannerSection None
        {
            get
            {
                return new BannerSection(nameof(None));
            }
        }

        public static BannerSection Promotions
        {
            get
            {
                return new BannerSection(nameof(Promotions));
            }
        }

        public static BannerSection Categories
        {
            get
            {
                return new BannerSection(nameof(Categories));
            }
        }

        public static BannerSection Store
        {
            get
            {
                return new BannerSection(nameof(Store));
            }
        }

        public static BannerSection Favorites
        {
            get
            {
                return new BannerSection(nameof(Favorites));
            }
        }
        public static BannerSection Manufacturer
        {
            get
            {
                return new BannerSection(nameof(Manufacturer));
            }
        }
    }
}
