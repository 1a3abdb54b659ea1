namespace TalvoDex.Mobile.Entity.Enums
{
    public enum SearchType
    {
        None,
        Products,
        ProductsByCategory,
        MyProducts,
        ManufacturerProductsByCategory,
    }
}
