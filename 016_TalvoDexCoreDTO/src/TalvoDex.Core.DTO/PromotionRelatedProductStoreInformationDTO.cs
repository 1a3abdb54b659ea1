/*
 * Serializable type adding nothing to ProductStoreBaseDTO, used by promotion-related product
 * cards.
 */
using TalvoDex.Core.DTO.Entity;
using System;

namespace TalvoDex.Core.DTO
{
    [Serializable]
    public class PromotionRelatedProductStoreInformationDTO : ProductStoreBaseDTO
    {
    }
}
