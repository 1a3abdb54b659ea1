/*
 * Extends the shared product store fields with targeting, main category, customer limit, stock,
 * marking, image and sold-out data for a store card.
 */
using TalvoDex.Core.DTO.Entity;
using System;

namespace TalvoDex.Core.DTO
{
    public class ProductStoreInformationDTO : ProductStoreBaseDTO
    {
        public bool TargetedOffer { get; set; }
        public Guid? MainCategory { get; set; }
        public int CustomerLimit { get; set; }
        public int Stock { get; set; }
        public bool IsMarking { get; set; }
        public bool IsImage { get; set; }
        public DateTime? DateSoldOut { get; set; }
        public bool SoldOut { get; set; }
        public string ProductType { get; set; }
    }
}
