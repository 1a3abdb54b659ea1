/*
 * Navigation a pop-up banner can trigger, from NoNavigation 0 through NavigationContentSubCategory
 * 4.
 */
namespace TalvoDex.Core.Shared.Enums
{
    public enum BannersPopUpNavigationTypeEnum
    {
        NoNavigation = 0,
        NavigationCategories,
        NavigationProduct,
        NavigationContentCategory,
        NavigationContentSubCategory
    }
}
