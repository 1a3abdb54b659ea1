/*
 * Sections a banner can belong to, numbered from Promotions 0 up to City 10 in declared order.
 */
namespace TalvoDex.Core.Shared.Enums
{
    public enum BannerSectionEnum
    {
        Promotions = 0,
        Categories,
        Store,
        Favorites,
        Manufacturer,
        Dashboard,
        FirstTime,
        Promotion,
        Seasonal,
        Sustainability,
        City
    }
}
