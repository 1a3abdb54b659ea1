namespace TalvoDex.Mobile.Entity.Enums
{
    public enum SearchType
    {
        None,
        Products,
        ProductsByCategory,
        MyProducts,
        ManufacturerProductsByCategory,
        CategoryAndNotCategoryProductsWithSearch,
        AllProducts = Products,
        CategoryNoSearch = ProductsByCategory,
        Category = ProductsByCategory,
        MyProductsWithSearch = MyProducts,
        ManufacturerArea = ManufacturerProductsByCategory,
        ProductosPrenda = ProductsByCategory
    }
}
