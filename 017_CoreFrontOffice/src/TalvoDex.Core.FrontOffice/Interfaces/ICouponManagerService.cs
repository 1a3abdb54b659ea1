/*
 * Async queries for applicable coupons in two contexts, the store view and checkout. Each context
 * has its own request and response types wrapped in Response<T>.
 */
using Evmeria.Core.Api;
using Evmeria.Core.Logger;
using Evmeria.Core.Proxy.Interfaces;
using System.Threading.Tasks;
using TalvoDex.Core.DTO;
using TalvoDex.Core.Shared;

namespace TalvoDex.Core.FrontOffice.Interfaces;

public interface ICouponManagerService
{
    Task<Response<ApplicableCouponGetAllInStoreViewResponseDTO>> GetAllInStoreViewAsync(ApplicableCouponGetAllInStoreViewRequestDTO queryRequest);
    Task<Response<ApplicableCouponGetAllInCheckoutResponseDTO>> GetAllInCheckoutAsync(ApplicableCouponGetAllInCheckoutRequestDTO queryRequest);
}
