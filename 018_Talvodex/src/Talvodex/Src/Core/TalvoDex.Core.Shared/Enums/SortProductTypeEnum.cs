/*
 * Product sort groups with Spanish descriptions: Promotions 0 and Categories 1.
 */
using System.ComponentModel;

namespace TalvoDex.Core.Shared.Enums
{
    public enum SortProductTypeEnum
    {
        [Description("Promociones")]
        Promotions = 0,
        [Description("Categorías")]
        Categories,
    }
}
