/*
 * Describes each banner style through its BannerStyleInfo attribute: a short code, a view name, an
 * availability flag, a Banner or PopUp type and a Spanish description. The twelve attributed
 * members take implicit values 0 to 11. CarouselBanner and StaticBanner are the only Banner-typed
 * styles, and the rest are pop-ups. The aliases at the end carry no attribute and only reuse those
 * numbers.
 */
using TalvoDex.Core.Shared.Attributes;

namespace TalvoDex.Core.Shared.Enums
{
    public enum BannerStyleEnum
    {
        /// <summary>
        /// Values are implicit from here, so inserting a member between attributed ones shifts the
        /// number of every member after it.
        /// </summary>
        [BannerStyleInfo("BC", view: "CarouselBanner", isAvailable: true, type: BannerStyleInfoAttribute.BannerTypeEnum.Banner, description: "Banner Carrusel")]
        CarouselBanner = 0,
        [BannerStyleInfo("BS", view: "StaticBanner", isAvailable: true, type: BannerStyleInfoAttribute.BannerTypeEnum.Banner, description: "Banner Estático")]
        StaticBanner,
        [BannerStyleInfo("PL", view: "LoginPopup", isAvailable: true, type: BannerStyleInfoAttribute.BannerTypeEnum.PopUp, description: "En la vista de Login")]
        PopUpLogin,
        /// <summary>
        /// The only style whose attribute marks it unavailable; the Checkout alias below resolves
        /// to it, value 3.
        /// </summary>
        [BannerStyleInfo("PCH", view: "CheckOutPopup", isAvailable: false, type: BannerStyleInfoAttribute.BannerTypeEnum.PopUp, description: "En la vista de CheckOut")]
        PopUpCheckOut,
        [BannerStyleInfo("PP", view: "PromotionsPopup", isAvailable: true, type: BannerStyleInfoAttribute.BannerTypeEnum.PopUp, description: "En la vista de Promociones")]
        PopUpPromotions,
        [BannerStyleInfo("CP", view: "CategoriesPopup", isAvailable: true, type: BannerStyleInfoAttribute.BannerTypeEnum.PopUp, description: "En una categorías")]
        PopUpCategories,
        [BannerStyleInfo("PS", view: "StorePopUp", isAvailable: true, type: BannerStyleInfoAttribute.BannerTypeEnum.PopUp, description: "En la tienda")]
        PopUpStore,
        [BannerStyleInfo("BF", view: "FavoritesPopUp", isAvailable: true, type: BannerStyleInfoAttribute.BannerTypeEnum.PopUp, description: "En favoritos")]
        PopUpFavorites,
        [BannerStyleInfo("BM", view: "ManufacturerPopUp", isAvailable: true, type: BannerStyleInfoAttribute.BannerTypeEnum.PopUp, description: "En fabricantes")]
        PopUpManufacturer,
        [BannerStyleInfo("PHT", view: "HomeSeasonalPopup", isAvailable: true, type: BannerStyleInfoAttribute.BannerTypeEnum.PopUp, description: "En el inicio, de temporada")]
        HomeSectionSeasonal,
        [BannerStyleInfo("PHS", view: "HomeSustainabilityPopup", isAvailable: true, type: BannerStyleInfoAttribute.BannerTypeEnum.PopUp, description: "En el inicio, de sostenibilidad")]
        HomeSectionSustainability,
        [BannerStyleInfo("PHB", view: "HomeNeighborhoodPopup", isAvailable: true, type: BannerStyleInfoAttribute.BannerTypeEnum.PopUp, description: "En el inicio, del barrio")]
        HomeSectionNeightborhood,
        /// <summary>
        /// Each alias equals an attributed member: ProductSection, Categories and SearchResults are
        /// all 5 (PopUpCategories), HomeSection and PopUp are 4, Manufacturers is 8 and
        /// FavoriteList is 7, so they compare equal to their targets.
        /// </summary>
        ProductSection = PopUpCategories,
        HomeSection = PopUpPromotions,
        Checkout = PopUpCheckOut,
        Categories = PopUpCategories,
        PopUp = PopUpPromotions,
        SearchResults = PopUpCategories,
        Manufacturers = PopUpManufacturer,
        FavoriteList = PopUpFavorites
    }
}
