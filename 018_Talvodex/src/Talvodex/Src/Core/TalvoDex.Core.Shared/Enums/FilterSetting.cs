/*
 * Combined filters are distinct values, not bit flags: BrandAndCategory is 4, not Brand 1 |
 * Category 2 = 3.
 */
namespace TalvoDex.Core.Shared.Enums
{
    public enum FilterSetting
    {
        Na = 0,
        Brand = 1,
        Category = 2,
        Manufacturer = 3,
        BrandAndCategory = 4,
        ManufacturerAndBrand = 5,
        ManufacturerAndCategory = 6,
        ManufacturerAndCategoryAndBrand = 7
    }
}
