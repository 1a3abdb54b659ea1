/*
 * Banner display kinds: Static is 0, Carousel 1 and PopUp 2.
 */
namespace TalvoDex.Mobile.Entity.Enums
{
    public enum BannerType
    {
        Static,
        Carousel,
        PopUp
    }
}
