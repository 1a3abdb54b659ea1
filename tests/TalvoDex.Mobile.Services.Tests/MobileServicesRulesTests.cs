/*
 * Tests the mobile services' customer place and cart cache, and a purchase order total. The static
 * constructor points app data at a new temporary folder and registers the service types in the
 * dependency container. Security then resolves from that container. The tests share
 * CustomerHelper's static events and stored branch office. Cart caches built one after another
 * read the same stored cart, and the saved account changes which user the cart belongs to.
 */
using Evmeria.Core.Api;
using Evmeria.Core.FrontOffice.Interfaces;
using Evmeria.Core.IoC;
using Evmeria.Core.Proxy;
using Evmeria.Mobile.Core.Services;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Services.Helpers;
using Xunit;

namespace TalvoDex.Mobile.Services.Tests;

public class MobileServicesRulesTests
{
    static MobileServicesRulesTests()
    {
        // A new Guid in the folder name gives each run an empty data folder.
        Environment.SetEnvironmentVariable("TALVODEX_APPDATA", Path.Combine(Path.GetTempPath(), "talvodex-services-tests-" + Guid.NewGuid()));
        DependencyLoader.Instance.Init(new[] { typeof(MobileSecurityService), typeof(OperationProxy), typeof(Evmeria.Core.Logger.Services.LoggerService), typeof(ISettingsPublicService), typeof(CustomerHelper) });
    }

    private static ISecurityService Security => DependencyLocator.GetInstance<ISecurityService>();

    /// <summary>
    /// Only the security service is supplied; the test calls just GetAsync and SaveAsync.
    /// </summary>
    private static IShoppingCartCacheManagerService NewCartCache() => new ShoppingCartCacheManagerService(Security, null!, null!);

    [Fact]
    public async Task GuestPlaceAndCart_AreKept_AndTheCartFollowsTheUserWhoLogsIn()
    {
        var raised = new List<string>();
        CustomerHelper.BranchOfficeChanged += args => raised.Add("branch:" + args.Source);
        CustomerHelper.AddressChanged += args => raised.Add("address:" + args.Address.Id);
        CustomerHelper.AddressCleared += () => raised.Add("cleared");
        var office = new BranchOffice { Id = Guid.NewGuid(), Name = "Chapinero" };
        var address = new CustomerAddressInformationDTO { Id = Guid.NewGuid() };

        CustomerHelper.SetBranchOffice(office, "menu");
        await CustomerHelper.SetAddressAsync(address);
        CustomerHelper.ClearAddress();
        // Between them the two clear calls raise AddressCleared once, as the expected list shows.
        CustomerHelper.ClearAddress(requiredEvent: true);
        Assert.Equal(new[] { "branch:menu", "address:" + address.Id, "cleared" }, raised);
        Assert.Equal("Chapinero", (await CustomerHelper.GetBranchOfficeAsync()).Name);
        // An empty branch office replaces the stored one, so its Id then reads as Guid.Empty.
        CustomerHelper.SetBranchOffice(new BranchOffice());
        Assert.Equal(Guid.Empty, (await CustomerHelper.GetBranchOfficeAsync()).Id);

        var guestCart = await NewCartCache().GetAsync();
        guestCart.Items.Add(new ShoppingCartItem { Quantity = 2, Product = new ProductDTO { Id = Guid.NewGuid(), Price = 5m } });
        var cache = NewCartCache();
        (await cache.GetAsync()).Items.AddRange(guestCart.Items);
        await cache.SaveAsync();

        // A third cache instance reads back what the second saved, under the same ClientCartId. A
        // guest's id begins with the empty Guid and "|".
        var reloaded = await NewCartCache().GetAsync();
        Assert.Equal(guestCart.ClientCartId, reloaded.ClientCartId);
        Assert.StartsWith(Guid.Empty + "|", reloaded.ClientCartId);
        Assert.Equal(2, Assert.Single(reloaded.Items).Quantity);

        var userId = Guid.NewGuid();
        await Security.SaveAccountAsync(new Account(Guid.NewGuid(), new Token("tok"), new User { Id = userId, Username = "ana" }));
        var userCart = await NewCartCache().GetAsync();
        // After an account is saved, the cart id has the empty Guid replaced by the user's id, and
        // the guest's items carry over.
        Assert.Equal(guestCart.ClientCartId.Replace(Guid.Empty.ToString(), userId.ToString()), userCart.ClientCartId);
        Assert.Equal(2, Assert.Single(userCart.Items).Quantity);
    }

    [Fact]
    public void PurchaseOrder_TotalUsesTheNewPriceWhenThereIsOne()
    {
        var item = new OrderItemDTO { Quantity = 3, Product = new ProductDTO { Price = 10m } };
        // 3 × 10 = 30 with no new price. Once NewPrice is 8, the total is 3 × 8 = 24.
        Assert.Equal(30m, PurchaseOrderHelper.GetTotalItem(item));
        item.Product.NewPrice = 8m;
        Assert.Equal(24m, PurchaseOrderHelper.GetTotalItem(item));
    }
}
