/*
 * Async-only banner pop-up queries: one specific pop-up, and collections of promotional and
 * category pop-ups. Each query takes its own request type and returns a Response-wrapped result.
 */
using Evmeria.Core.Api;
using Evmeria.Core.Logger;
using Evmeria.Core.Proxy.Interfaces;
using System.Threading.Tasks;
using TalvoDex.Core.DTO;
using TalvoDex.Core.Shared;

namespace TalvoDex.Core.FrontOffice.Interfaces;

public interface IBannerPopUpService
{
    Task<Response<BannerPopUpSpecificPopUpResponseDTO>> GetSpecificPopUpAsync(BannerPopUpSpecificPopUpRequestDTO queryRequest);
    Task<Response<BannerPopUpPromotionalCollectionResponseDTO>> GetAllPromotionalAsync(BannerPopUpPromotionalRequestDTO queryRequest);
    Task<Response<BannerPopUpSpecificCategoryCollectionResponseDTO>> GetAllSpecificCategoryAsync(BannerPopUpSpecificCategoryRequestDTO queryRequest);
}
