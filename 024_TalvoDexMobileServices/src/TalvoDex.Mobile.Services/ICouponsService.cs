/*
 * Asynchronously fetches applicable coupons for the store view or the checkout view. Each call
 * takes its own request type, and both return CouponsServiceResponse.
 */
using System.Threading.Tasks;
using TalvoDex.Mobile.Entity;
using TalvoDex.Core.DTO;

namespace TalvoDex.Mobile.Services
{
    public interface ICouponsService
    {
        Task<CouponsServiceResponse> GetAllApplicableInStoreViewAsync(ApplicableCouponGetAllInStoreViewRequestDTO request);

        Task<CouponsServiceResponse> GetAllApplicableInCheckoutViewAsync(ApplicableCouponGetAllInCheckoutRequestDTO request);
    }
}
