// Tests of the TalvoDex backend stand-in for this project (not the real backend): start-chain operations,
// called the way the front-office services call them (OperationProxy fills the token from the SecurityService).
using Evmeria.Core.Api.Helpers;
using Evmeria.Core.Proxy;
using TalvoDex.Core.DTO;
using Xunit;
using Ops = TalvoDex.Core.Shared.OperationNames;

namespace TalvoDexServer.Tests;

public class StartChainTests
{
    private static readonly Guid StoreAddress = Guid.Parse("c0000002-0000-4000-8000-000000005001");
    private static readonly Guid WarehouseAddress = Guid.Parse("c0000002-0000-4000-8000-000000005002");

    [Fact]
    public async Task SavedCart_OfTheLoggedInCustomer_IsPricedFromTheSeed()
    {
        var security = await StandIn.NewSecurityServiceAsync();
        await security.AuthenticateAsync(ApiHelper.GetLoginRequest("cliente@talvodex.co", "TalvoDex2026!"));
        var proxy = new OperationProxy(security);

        var response = await proxy.ExecuteOperationAsync<StoreCartGetSavedResponseDTO>(ApiHelper.GetNewApiRequest(
            Ops.StoreCart.GetSaved, new StoreCartGetSavedRequestDTO { CustomerAddressId = StoreAddress }));

        var cart = response.Data.Payload.Entity;
        Assert.True(response.Data.Payload.Successful);
        Assert.Equal(["Arroz blanco 500 g", "Agua sin gas 600 ml"], cart.StoreItemCartCollection.Select(i => i.Name));
        Assert.Equal(4 * 3200 + 12 * 1800 * 1.19m, cart.SubTotals.TotalOrder);
    }

    [Fact]
    public async Task SavedCart_WithoutALogin_AnswersInvalidToken()
    {
        var proxy = new OperationProxy(await StandIn.NewSecurityServiceAsync());

        var response = await proxy.ExecuteOperationAsync<StoreCartGetSavedResponseDTO>(ApiHelper.GetNewApiRequest(
            Ops.StoreCart.GetSaved, new StoreCartGetSavedRequestDTO { CustomerAddressId = StoreAddress }));

        Assert.Equal("INVALID_TOKEN", response.Data.Error);
        Assert.False(response.Data.Payload.Successful);
    }

    [Fact]
    public async Task NavigationZone_FollowsTheAddress_AndHasADefaultWithoutOne()
    {
        var proxy = new OperationProxy(await StandIn.NewSecurityServiceAsync());

        async Task<string> ZoneOf(Guid address) => (await proxy.ExecuteOperationAsync<TreeZoneByCustomerAddressResponseDTO>(
            ApiHelper.GetNewApiRequest(Ops.TreeZoneByBusinessUnitManager.GetNavigationZoneByCustomerAddressId,
                new TreeZoneByCustomerAddressRequestDTO { CustomerAddressId = address }))).Data.Payload.Entity.ZoneReferenceCode;

        Assert.Equal("Store", await ZoneOf(Guid.Empty));
        Assert.Equal("Promotions", await ZoneOf(WarehouseAddress));
    }
}
