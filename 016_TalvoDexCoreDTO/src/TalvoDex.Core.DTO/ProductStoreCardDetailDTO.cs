/*
 * Describes a product's detail view: information, media, sold-out state, colours, related products
 * and a suggested promotion, with computed flags the view can bind to, plus the row and header
 * types of the promotion's volume range table.
 */
using System;
using System.Collections.Generic;

namespace TalvoDex.Core.DTO
{
    [Serializable]
    public class ProductStoreCardDetailDTO
    {
        public ProductDetailInformationDTO ProductDetailInformation { get; set; }
        /// <summary>
        /// A null ProductDetailInformation makes the lifted comparison false, so a missing detail
        /// counts as no discount; e.g. 0 gives false, 5 gives true.
        /// </summary>
        public bool HasDiscount => ProductDetailInformation?.DiscountPercentage > 0;
        public ICollection<MediaInformationDTO> MediaInformation { get; set; }
        public bool HasSoldOutInformation => SoldOutInformation != null;
        public SoldOutInformationDTO SoldOutInformation { get; set; }
        public string BackgroundColorHexMobile { get; set; }
        public string BackgroundColorHexWeb { get; set; }
        public ICollection<RelatedProductStoreCardDTO> RelatedProduct { get; set; }
        public UISuggestedPromotionSectionDTO SuggestedPromotionSection { get; set; }
        /// <summary>
        /// True only when the section exists and its range table holds at least one row; a null
        /// section or table gives false without throwing.
        /// </summary>
        public bool HasSuggestedPromotion => SuggestedPromotionSection?.RangeByVolumeTable is not null && SuggestedPromotionSection.RangeByVolumeTable.Count > 0;
    }

    public class UISuggestedPromotionSectionDTO
    {
        public string PromotionRelatedProductTitle { get; set; }
        public bool IsGrouped { get; set; }
        public ICollection<PromotionRelatedProductStoreCardDTO> PromotionRelatedProductCollection { get; set; }
        public ICollection<UISuggestedPromotionRangeByVolumeDTO> RangeByVolumeTable { get; set; }
        public ICollection<UISuggestedPromotionRangeByVolumeHeaderDTO> RangeByVolumeTableHeader { get; set; }
    }

    public class UISuggestedPromotionRangeByVolumeDTO
    {
        public string PercentageFormatted { get; set; }
        public string FinalPriceFormatted { get; set; }
        public string DiscountFormatted { get; set; }
        public string DescriptionRangeFormatted { get; set; }
    }

    public class UISuggestedPromotionRangeByVolumeHeaderDTO
    {
        public string ColumnName { get; set; }
        public int Position { get; set; }
    }
}
