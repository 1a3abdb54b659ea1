/*
 * Fetches the applicable and expired coupons from the coupon manager service and copies them, with
 * the coupon message, into a CouponsServiceResponse. The in-store lookup keeps its last successful
 * result, keyed by customer address, for a few minutes and reuses it. The checkout lookup always
 * calls the service.
 */
using Evmeria.Core.Api;
using Evmeria.Core.IoC;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Services.Extensions;
using Evmeria.Core.Extensions;
using Evmeria.Core.Shared.Attributes;
using Evmeria.Core.Shared.Enums;

namespace TalvoDex.Mobile.Services
{
    /// <summary>
    /// As a singleton, the cache fields below are shared by every caller for the app's lifetime.
    /// </summary>
    [RegisterDependency(Lifespan.Singleton)]
    public class CouponsService : ICouponsService
    {
        readonly ICouponManagerService _couponManagerService;
        bool _loaded;
        /// <summary>
        /// Cache age limit. The comparison below uses &lt;=, so a result 5.0 minutes old is still
        /// reused and one 5.1 minutes old is fetched again.
        /// </summary>
        readonly int _refreshMinutes = 5;
        DateTime _timeLoaded;
        private Guid _customerAddressId;
        CouponsServiceResponse _couponsServiceResponse;
        public CouponsService()
        {
            _couponManagerService = DependencyLocator.GetInstance<ICouponManagerService>();
        }

        public async Task<CouponsServiceResponse> GetAllApplicableInStoreViewAsync(ApplicableCouponGetAllInStoreViewRequestDTO request)
        {
            // A cached result is reused only after an earlier success, for the same address and
            // within the age limit. Any other address triggers a fetch, which replaces the cache.
            if (_loaded && _customerAddressId.Equals(request.CustomerAddressId) &&
                (DateTime.Now - _timeLoaded).TotalMinutes <= _refreshMinutes)
            {
                return _couponsServiceResponse;
            }

            CouponsServiceResponse couponsServiceResponse = new();

            var result = await _couponManagerService.GetAllInStoreViewAsync(request);
            // On an invalid response an empty response is returned and the previous cache is kept.
            if (result.IsValidResponse())
            {
                // Null or empty lists leave the response property at its default value.
                if (result.Data.Payload.ApplicableCoupon != null &&
                result.Data.Payload.ApplicableCoupon.Count > 0)
                {
                    couponsServiceResponse.ApplicableCoupons = result.Data.Payload.ApplicableCoupon;
                }

                if (result.Data.Payload.ExpiredCoupon != null &&
                    result.Data.Payload.ExpiredCoupon.Count > 0)
                {
                    couponsServiceResponse.ExpiredCoupons = result.Data.Payload.ExpiredCoupon;
                }

                couponsServiceResponse.CouponMessage = result.Data.Payload.CouponMessage;

                // The cache state is written only here, so only valid responses are ever cached.
                _couponsServiceResponse = couponsServiceResponse;
                _customerAddressId = request.CustomerAddressId;
                _timeLoaded = DateTime.Now;
                _loaded = true;
            }

            return couponsServiceResponse;
        }

        /// <summary>
        /// Unlike the in-store lookup, nothing is cached here.
        /// </summary>
        public async Task<CouponsServiceResponse> GetAllApplicableInCheckoutViewAsync(ApplicableCouponGetAllInCheckoutRequestDTO request)
        {
            CouponsServiceResponse response = new();

            Response<ApplicableCouponGetAllInCheckoutResponseDTO> result =
                    await _couponManagerService.GetAllInCheckoutAsync(request);

            if (result.IsValidResponse())
            {
                if (result.Data.Payload.ApplicableCoupon != null &&
                    result.Data.Payload.ApplicableCoupon.Count > 0)
                {
                    response.ApplicableCoupons = result.Data.Payload.ApplicableCoupon;
                }

                if (result.Data.Payload.ExpiredCoupon != null &&
                    result.Data.Payload.ExpiredCoupon.Count > 0)
                {
                    response.ExpiredCoupons = result.Data.Payload.ExpiredCoupon;
                }

                response.CouponMessage = result.Data.Payload.CouponMessage;
            }

            return response;
        }
    }
}
