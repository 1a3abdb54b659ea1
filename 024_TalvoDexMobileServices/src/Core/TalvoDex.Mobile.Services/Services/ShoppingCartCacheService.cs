/*
 * Loads the saved shopping cart through the shopping cart service when the shopping cart cache
 * feature flag is on. The request is built from the customer's current branch office id and
 * address id.
 */
using Evmeria.Core.IoC;
using Evmeria.Core.Shared.Attributes;
using Evmeria.Core.Shared.Enums;
using TalvoDex.Mobile.Services.Helpers;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Core.DTO;

namespace TalvoDex.Mobile.Services
{
    [RegisterDependency(Lifespan.Singleton)]
    public class ShoppingCartCacheService : IShoppingCartCacheService
    {
        private readonly IShoppingCartService _shoppingCartService;

        public ShoppingCartCacheService()
        {
            this._shoppingCartService = DependencyLocator.GetInstance<IShoppingCartService>();
        }

        public async Task LoadShoppingCartCacheAsync()
        {
            // With the flag off, nothing is loaded and the task completes at once.
            if (FeaturesFlagService.ShoppingCartCache)
            {
                var branchOffice = await CustomerHelper.GetBranchOfficeAsync();
                var address = await CustomerHelper.GetAddressAsync();

                await this._shoppingCartService.LoadCacheAsync(new StoreCartGetSavedRequestDTO { BranchOfficeId = branchOffice.Id, CustomerAddressId = address.Id });
            }
        }
    }
}
