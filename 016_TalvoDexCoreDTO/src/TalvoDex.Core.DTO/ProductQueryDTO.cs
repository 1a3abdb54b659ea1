/*
 * Product query that adds an id, a name, exclusion flags and a sort type to the paged filter and
 * sort settings it inherits.
 */
using TalvoDex.Core.Shared.Enums;
using System;

namespace TalvoDex.Core.DTO
{
    public class ProductQueryDTO : ProductQueryFilterAndSortDTO
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public bool WithoutImage { get; set; }
        public bool WithoutSortName { get; set; }
        public bool ExcludeTargetedOfferFilter { get; set; }
        public bool ExcludeDeletedProducts { get; set; }
        public bool IncludeCategoryContent { get; set; }
        public SortProductTypeEnum SortProductTypeEnum { get; set; }
    }
}
