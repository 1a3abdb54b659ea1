/*
 * One selectable filter value. CascadeFilterSectionCollection nests further sections beneath it,
 * so filters form a tree.
 */
using System;

namespace TalvoDex.Core.DTO
{
    public class FilterItemDTO
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public FilterSectionCollectionDTO CascadeFilterSectionCollection { get; set; }
    }
}
