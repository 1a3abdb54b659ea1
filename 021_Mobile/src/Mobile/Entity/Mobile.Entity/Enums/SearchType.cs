/*
 * Product search modes with five distinct values, 0 to 4; the rest are aliases, so
 * ProductsByCategory, CategoryNoSearch, Category and ProductosPrenda all equal 2.
 */
namespace TalvoDex.Mobile.Entity.Enums
{
    public enum SearchType
    {
        None,
        Products,
        ProductsByCategory,
        MyProducts,
        ManufacturerProductsByCategory,
        CategoryAndNotCategoryProductsWithSearch = ManufacturerProductsByCategory,
        AllProducts = Products,
        CategoryNoSearch = ProductsByCategory,
        Category = ProductsByCategory,
        MyProductsWithSearch = MyProducts,
        ManufacturerArea = ManufacturerProductsByCategory,
        ProductosPrenda = ProductsByCategory
    }
}
