/*
 * Parsed deep-link result. The product, category and manufacturer parts are separate references,
 * and any of them may be left null. The campaign name and channel are plain strings.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class DeepLinkResponseDTO: ResponseBase
    {
        public DeepLinkProductDTO ProductResponse { get; set; }

        public DeepLinkCategoryDTO CategoryResponse { get; set; }

        public DeepLinkManufacturerDepartmentDTO ManufacturerResponse { get; set; }

        public string CampaignName { get; set; }

        public string Channel { get; set; }
    }
}
