/*
 * Main tab pages; None is zero and Default aliases it, with the tabs numbered 1 to 6.
 */
namespace TalvoDex.Mobile.Entity
{
    public enum MainTabbedPageChildrenEnum
    {
        None,
        CategoriesView,
        ProductCatalogView,
        FavoriteListView,
        ShoppingCartView,
        AccountView,
        ManufacturersView,
        Default = None
    }
}
