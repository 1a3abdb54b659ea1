/*
 * Filter input holding lists of manufacturer, classification and brand ids, which allow null
 * entries, plus the product cards to filter. All four lists start empty.
 */
using System;
using System.Collections.Generic;

namespace TalvoDex.Core.DTO
{
    public class FilterHierarchyParametersDTO
    {
        public List<Guid?> ManufacturerIds { get; set; } = new List<Guid?>();

        public List<Guid?> ClassificationIds { get; set; } = new List<Guid?>();

        public List<Guid?> ProductBrandIds { get; set; } = new List<Guid?>();

        public List<ProductCardDTO> ProductCollection { get; set; } = new List<ProductCardDTO>();
    }
}
