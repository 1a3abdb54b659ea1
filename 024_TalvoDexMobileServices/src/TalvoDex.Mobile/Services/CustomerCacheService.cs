/*
 * Caches the active customer's information in a singleton. GetAsync requests the full information
 * for one branch office and wraps the outcome in a SyncCustomerResponse, with a success flag and a
 * message. Sync calls GetAsync and stores the entity through Save only when the call succeeds, so
 * a failed sync leaves the previously cached customer in place. RefreshCreditCardsAsync rewrites
 * the card list inside the cached customer, so Save or Sync must have run before it.
 */
using Evmeria.Core.Api;
using Evmeria.Core.Extensions;
using Evmeria.Core.IoC;
using Evmeria.Core.Mvvm;
using Evmeria.Core.Shared.Attributes;
using Evmeria.Core.Shared.Enums;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Mobile.Entity;
using OnlinePayments.Core.DTO.CreditCard;
using System.Threading.Tasks;

namespace TalvoDex.Mobile.Services
{
    [RegisterDependency(Lifespan.Singleton)]
    public class CustomerCacheService : ICustomerCacheService
    {
        readonly ICustomerService _customerService;
        /// <summary>
        /// Null until Save or Sync stores a customer; Get simply returns it.
        /// </summary>
        CustomerActiveInformationDTO? _customer;
        readonly ICustomerActiveInformationService _customerActiveInformationService;

        public CustomerCacheService()
        {
            _customerActiveInformationService = DependencyLocator.GetInstance<ICustomerActiveInformationService>();
            _customerService = DependencyLocator.GetInstance<ICustomerService>();
        }

        public void Save(CustomerActiveInformationDTO customerDTO)
        {
            _customer = customerDTO;
        }

        public CustomerActiveInformationDTO? Get()
        {
            return _customer;
        }

        public async Task<SyncCustomerResponse> GetAsync(Guid brachOfficeId)
        {
            SyncCustomerResponse response = new();

            // The request carries a collection holding just the one branch office id.
            CustomerActiveInformationRequestDTO requestBranchById = new()
            {
                BranchOfficeIdCollection = new() { brachOfficeId }
            };

            Response<CustomerActiveInformationResponseDTO> result =
                await _customerActiveInformationService.GetFullInfoAsync(requestBranchById);

            // The || operator short-circuits, so each null check protects the member access that
            // follows it; for example, Payload.Successful is read only after Payload is known to
            // be non-null.
            if (result.Data.HasErrors ||
                result.Data.Payload == null ||
                !result.Data.Payload.Successful ||
                result.Data.Payload.Entity == null ||
                result.Data.Payload.Entity.BasicInformation == null)
            {
                string? message = result?.Data?.Payload?.UserMessage;

                response.Success = false;
                // When the server supplies no user message, a fixed Spanish fallback text is used
                // instead.
                response.Message = message.IsNullOrEmpty() ? "No fue posible obtener la información del usuario." : message;

                return response;
            }


            response.Success = true;
            response.CustomerActiveInformation = result.Data.Payload.Entity;
            return response;
        }

        public async Task<SyncCustomerResponse> Sync(Guid brachOfficeId)
        {
            SyncCustomerResponse response = await GetAsync(brachOfficeId);
            if (!response.Success)
            {
                return response;
            }

            // Reached only on success, so the cache is overwritten only with a non-null entity
            // that has BasicInformation.
            Save(response.CustomerActiveInformation);

            return response;
        }

        public async Task<bool> RefreshCreditCardsAsync()
        {
            // Takes the existing list instance from the cached customer, so the refresh changes
            // that same list instead of replacing it.
            ObservableList<CreditCardItemResponseDTO> customerCards = _customer.Cards;
            CreditCardCollectionResponseDTO creditCardResponse = await _customerService.GetCreditCardCollectionAsync();

            // Clearing happens before the response is checked. If the response is null, has no
            // cards, or has zero cards, the customer is left with an empty list and the method
            // returns false.
            customerCards.Clear();

            if (creditCardResponse is null || creditCardResponse.Cards is null || creditCardResponse.Cards.Count.Equals(0))
            {
                return false;
            }

            customerCards.AddRange(creditCardResponse.Cards);
            return true;
        }
    }
}
