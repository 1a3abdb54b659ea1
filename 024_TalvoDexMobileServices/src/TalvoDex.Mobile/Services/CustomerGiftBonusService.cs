/*
 * Caches a customer's available gift bonus value, and its formatted text, for five minutes per
 * customer identification. A repeat call with the same identification inside that window returns
 * the cached pair. Any other call resets the pair to zero and empty, records the identification
 * and the load time, and then queries the bonus gift service. The reset values stay in place when
 * the response is not valid.
 */
using Evmeria.Core.Api;
using Evmeria.Core.Configuration;
using Evmeria.Core.Extensions;
using Evmeria.Core.IoC;
using Evmeria.Core.Shared.Attributes;
using Evmeria.Core.Shared.Enums;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Services.Extensions;

namespace TalvoDex.Mobile.Services
{
    [RegisterDependency(Lifespan.Singleton)]
    public class CustomerGiftBonusService : ICustomerGiftBonusService
    {
        readonly int _refreshMinutes = 5;
        DateTime _timeLoaded;

        readonly IBonusGiftService _bonusGiftService;
        decimal _giftBonusValue;
        string _giftBonusValueFormatted;
        string _customerIdentification;
        public CustomerGiftBonusService()
        {
            _bonusGiftService = DependencyLocator.GetInstance<IBonusGiftService>();
        }

        public async Task<(decimal GiftBonusValue, string GiftBonusFormatted)> GetCustomerGiftBonusValue(string customerIdentification)
        {
            // A null or empty identification returns whatever is cached, without making a request.
            if (!customerIdentification.IsNotNullOrEmpty())
            {
                return (_giftBonusValue, _giftBonusValueFormatted);
            }

            // Loaded is checked first, so Equals is called only once an identification has been
            // stored. For example, a second call for the same customer four minutes after loading
            // returns the cache, while one six minutes after loading, or one for a different
            // customer, fetches again.
            if (Loaded
                && _customerIdentification.Equals(customerIdentification)
                && (DateTime.Now - _timeLoaded).TotalMinutes <= _refreshMinutes)
            {
                return (_giftBonusValue, _giftBonusValueFormatted);
            }

            // The state is updated before the await, so another call for the same customer made
            // while the request is pending gets the reset zero and empty pair.
            Loaded = true;
            _customerIdentification = customerIdentification;
            _timeLoaded = DateTime.Now;
            _giftBonusValue = default;
            _giftBonusValueFormatted = string.Empty;

            var request = new BonusGiftRequestDTO
            {
                CustomerIdentification = customerIdentification,
            };

            var result = await _bonusGiftService.GetAsync(request);
            if (result.IsValidResponse())
            {
                _giftBonusValue = result.Data.Payload.AvailableValue;
                _giftBonusValueFormatted = result.Data.Payload.AvailableValueFormatted;
            }

            return (_giftBonusValue, _giftBonusValueFormatted);
        }

        public bool Loaded
        {
            get;
            set;
        }
    }
}
