/*
 * Search result card kinds, numbered 0 to 9. The two Obsolete members keep their slots, 0 and 4,
 * so later values stay fixed.
 */
using System;

namespace TalvoDex.Core.Shared.Enums
{
    public enum SearchResultCardType
    {
        [Obsolete("Only for backward compatibility")]
        AllianceDepartment,
        Alliance,
        ContentCategory,
        SubCategory,
        [Obsolete("Only for backward compatibility")]
        ProductDepartment,
        ContentSubCategory,
        Content,
        Product,
        ExternalUrl,
        Ally
    }
}
