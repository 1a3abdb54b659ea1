/*
 * Holds store search filters as lists of ids, each starting empty. Three lists hold nullable Guids
 * and two hold plain Guids, so consumers must expect nulls in the nullable ones.
 */
using System;
using System.Collections.Generic;

namespace TalvoDex.Core.DTO
{
    public class StoreFilterParametersDTO
    {
        public List<Guid> BrandsId { get; set; } = new List<Guid>();

        public List<Guid> CategoriesId { get; set; } = new List<Guid>();

        public List<Guid?> ManufacturerIds { get; set; } = new List<Guid?>();

        public List<Guid?> ClassificationIds { get; set; } = new List<Guid?>();

        public List<Guid?> ProductBrandIds { get; set; } = new List<Guid?>();
    }
}
