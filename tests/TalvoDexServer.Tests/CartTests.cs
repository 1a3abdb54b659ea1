// Tests of the TalvoDex backend stand-in for this project (not the real backend): the shopping cart, called the way
// ShoppingCartService and KitProductViewModel call it (recalculation, kept cart, dynamic kit validation).
using Evmeria.Core.Api.Helpers;
using Evmeria.Core.Proxy;
using TalvoDex.Core.DTO;
using Xunit;
using Ops = TalvoDex.Core.Shared.OperationNames;

namespace TalvoDexServer.Tests;

public class CartTests
{
    private static readonly Guid Bogota = Guid.Parse("2a1f3c5e-0001-4b6a-9c1d-000000000001");
    private static readonly Guid WarehouseAddress = Guid.Parse("c0000002-0000-4000-8000-000000005002");
    private static readonly Guid Rice = Guid.Parse("c0000004-0000-4000-8000-000000000100");
    private static readonly Guid Beans = Guid.Parse("c0000004-0000-4000-8000-000000000101");
    private static readonly Guid SunflowerOil = Guid.Parse("c0000004-0000-4000-8000-000000000110");
    private static readonly Guid OliveOil = Guid.Parse("c0000004-0000-4000-8000-000000000111");
    private static readonly Guid BasicKit = Guid.Parse("c0000004-0000-4000-8000-000000000120");

    private static async Task<OperationProxy> ProxyAsync(bool login = false)
    {
        var security = await StandIn.NewSecurityServiceAsync();
        if (login) await security.AuthenticateAsync(ApiHelper.GetLoginRequest("cliente@talvodex.co", "TalvoDex2026!"));
        return new OperationProxy(security);
    }

    private static async Task<T> CallAsync<T>(OperationProxy proxy, string operation, object request) where T : class
    {
        var response = await proxy.ExecuteOperationAsync<T>(ApiHelper.GetNewApiRequest(operation, request));
        Assert.Null(response.Data.Error);
        return response.Data.Payload;
    }

    private static StoreItemCartDTO Line(Guid product, int quantity, params (Guid Product, int Quantity)[] components) => new()
    {
        InternalId = Guid.NewGuid(), ProductBranchOfficeId = product, Quantity = quantity,
        Components = components.Select(c => new StoreItemCartBaseDTO { InternalId = Guid.NewGuid(), ProductBranchOfficeId = c.Product, Quantity = c.Quantity }).ToList()
    };

    [Fact]
    public async Task Recalculation_PricesDiscountsAndTaxes_AndAKitFromItsComponents()
    {
        var cart = new StoreCartDTO
        {
            CustomerInformation = new() { BranchOfficeId = Bogota },
            ItemCollection = [Line(SunflowerOil, 2), Line(Rice, 3), Line(Beans, 1), Line(BasicKit, 1, (Rice, 2), (Beans, 1), (SunflowerOil, 0))]
        };

        var answer = await CallAsync<StoreCartCalculatedResponseDTO>(await ProxyAsync(), Ops.StoreCart.RecalculateStoreCart, new StoreCartCalculatedRequestDTO { Entity = cart });

        Assert.True(answer.Successful, answer.UserMessage);
        var oil = answer.Entity.StoreItemCartCollection[0];
        Assert.Equal((11900m, 10115m, 20230m, 20230m + 3844m), (oil.Price, oil.NewPrice, oil.SubTotalGross, oil.SubTotalNet));
        var kit = answer.Entity.StoreItemCartCollection[3];
        Assert.Equal((2 * 3200m + 6800m, 2 * 3200m + 6120m), (kit.Price, kit.NewPrice));
        Assert.Equal(cart.ItemCollection[3].Components.Select(c => c.InternalId), kit.Components.Select(c => c.InternalId));
        var totals = answer.Entity.SubTotals;
        Assert.Equal(23800m + 9600m + 6800m + 13200m, totals.SubtotalProductsDueToPrices);
        Assert.Equal(1785m * 2 + 680m + 680m, totals.SubtotalProductDiscounts);
        Assert.Equal(20230m + 9600m + 6120m + 12520m, totals.SubtotalGrossByProducts);
        Assert.Equal(48470m + 3844m + 306m + 306m, totals.TotalOrder);
    }

    [Fact]
    public async Task Recalculation_CutsToTheCustomerLimit_AndKeepsTheCartForGetSaved()
    {
        var proxy = await ProxyAsync(login: true);
        var olive = Line(OliveOil, 8);
        var cart = new StoreCartDTO { CustomerInformation = new() { CustomerAddressId = WarehouseAddress, BranchOfficeId = Bogota }, ItemCollection = [olive] };

        var answer = await CallAsync<StoreCartCalculatedResponseDTO>(proxy, Ops.StoreCart.RecalculateStoreCart, new StoreCartCalculatedRequestDTO { Entity = cart });
        var saved = await CallAsync<StoreCartGetSavedResponseDTO>(proxy, Ops.StoreCart.GetSaved, new StoreCartGetSavedRequestDTO { CustomerAddressId = WarehouseAddress });

        Assert.Equal("STORECART_ERROR_REQUIRES_MERGE", answer.ErrorCode);
        Assert.Contains("hasta 6", answer.UserMessage);
        Assert.Equal((6, 6), (answer.Entity.StoreItemCartCollection.Single().Quantity, answer.Entity.StoreItemCartCollection.Single().MaxQuantity));
        var line = Assert.Single(saved.Entity.StoreItemCartCollection);
        Assert.Equal((olive.InternalId, 6), (line.InternalId, line.Quantity));
        Assert.Equal(answer.Entity.SubTotals.TotalOrder, saved.Entity.SubTotals.TotalOrder);
    }

    [Fact]
    public async Task KitValidation_RefusesQuantitiesOutsideTheRules_AndGivesTheKitsAvailable()
    {
        var proxy = await ProxyAsync();
        var info = (await CallAsync<StoreCartDynamicKitInformationResponseDTO>(proxy, Ops.StoreCart.GetDynamicKitInformation,
            new StoreCartDynamicKitInformationRequestDTO { ProductBranchOfficeId = BasicKit })).Entity;
        Assert.Equal([(1, 4, 2), (1, 2, 1), (0, 2, 1)], info.RegularComponents.Select(c => (c.MinQuantity, c.MaxQuantity, c.Quantity)));

        Task<DynamicKitValidationResponseDTO> ValidateAsync(params int[] quantities) => CallAsync<DynamicKitValidationResponseDTO>(proxy,
            Ops.DynamicKitManager.StoreCartDynamicKitValidations, new DynamicKitValidationRequestDTO
            {
                DynamicKitCollection =
                [
                    new StoreItemCartDTO
                    {
                        InternalId = info.InternalId, ProductBranchOfficeId = BasicKit,
                        Components = info.RegularComponents.Select((c, i) => new StoreItemCartBaseDTO
                        {
                            InternalId = c.InternalId, ProductBranchOfficeId = c.ProductBranchOfficeId, RecordId = c.RecordId, Quantity = quantities[i]
                        }).ToList()
                    }
                ]
            });

        var tooMany = await ValidateAsync(5, 1, 0);
        var tooFew = await ValidateAsync(2, 0, 1);
        var fine = await ValidateAsync(4, 2, 2);

        Assert.Equal((false, "DYNAMIC_KIT_INVALID"), (tooMany.Successful, tooMany.ErrorCode));
        Assert.Contains("hasta 4 de Arroz blanco 500 g", tooMany.UserMessage);
        Assert.Contains("al menos 1 de Fríjol rojo 500 g", tooFew.UserMessage);
        Assert.True(fine.Successful, fine.UserMessage);
        var kit = Assert.Single(fine.Entity.DynamicKitCollection);
        Assert.Equal((info.InternalId, 30), (kit.InternalId, kit.MaxQuantity));
    }
}
