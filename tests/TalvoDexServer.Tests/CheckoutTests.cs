// Tests of the TalvoDex backend stand-in for this project (not the real backend): the checkout, called the way
// CheckoutViewModel, CouponViewModel and CheckoutResumeViewModel call it (validations, coupon, order, summary).
// They use the customer C-1005 (compras@talvodex.co), whom no other test touches.
using Evmeria.Core.Api.Helpers;
using Evmeria.Core.Proxy;
using TalvoDex.Core.DTO;
using TalvoDex.Core.Shared.Enums;
using Xunit;
using Ops = TalvoDex.Core.Shared.OperationNames;

namespace TalvoDexServer.Tests;

public class CheckoutTests
{
    private static readonly Guid Cafeteria = Guid.Parse("c0000002-0000-4000-8000-000000005005");
    private static readonly Guid Rice = Guid.Parse("c0000004-0000-4000-8000-000000000100");
    private static readonly Guid Soap = Guid.Parse("c0000004-0000-4000-8000-000000000300");

    private static async Task<OperationProxy> LoggedInAsync()
    {
        var security = await StandIn.NewSecurityServiceAsync();
        await security.AuthenticateAsync(ApiHelper.GetLoginRequest("compras@talvodex.co", "TalvoDex2026!"));
        return new OperationProxy(security);
    }

    private static async Task<T> CallAsync<T>(OperationProxy proxy, string operation, object request) where T : class
    {
        var response = await proxy.ExecuteOperationAsync<T>(ApiHelper.GetNewApiRequest(operation, request));
        Assert.Null(response.Data.Error);
        return response.Data.Payload;
    }

    /// <summary>The group cart as StoreCartGroupValidationsMapper builds it, for one distributor.</summary>
    private static GroupStoreCartDTO Cart(Guid product, int quantity, string? coupon = null, string? paymentMethod = null) => new()
    {
        CustomerInformation = new() { CustomerAddressId = Cafeteria },
        ItemCollection = [new StoreItemCartDTO { InternalId = Guid.NewGuid(), ProductBranchOfficeId = product, Quantity = quantity }],
        CouponDataCollection = [new DistributorCouponInformationDTO { DistributorReferenceCode = "TDX", CouponDiscountCode = coupon }],
        PaymentDataCollection = [new DistributorPaymentInformationDTO { DistributorReferenceCode = "TDX", PaymentMethodCode = paymentMethod }]
    };

    [Fact]
    public async Task Coupon_IsRefusedWhenUnknownExpiredOrAboveTheOrder_AndAValidOneLowersTheTotal()
    {
        var proxy = await LoggedInAsync();
        Task<StoreCartGroupCalculatedResponseDTO> ApplyAsync(string code) => CallAsync<StoreCartGroupCalculatedResponseDTO>(proxy,
            Ops.StoreCart.GroupApplyCoupon, new StoreCartGroupCalculatedRequestDTO { Entity = Cart(Soap, 3, code) });

        var unknown = await ApplyAsync("NOEXISTE");
        var expired = await ApplyAsync("VENCIDO5");
        var belowMinimum = await ApplyAsync("MERCADO15");
        var valid = await ApplyAsync("bienvenida10");

        Assert.Equal([("COUPON_ERROR", false)] , new[] { unknown, expired, belowMinimum }.Select(a => (a.ErrorCode, a.Successful)).Distinct());
        Assert.Contains("no existe", unknown.UserMessage);
        Assert.Contains("venció el 31/01/2025", expired.UserMessage);
        Assert.Contains("desde $ 150.000", belowMinimum.UserMessage);
        Assert.True(valid.Successful, valid.UserMessage);
        Assert.Equal((2250m, 22500m + 4275m - 2250m), (valid.Entity.Totals.SubtotalCoupons, valid.Entity.Totals.TotalOrder));
    }

    [Fact]
    public async Task Validations_RefuseAnOrderBelowTheMinimumAmount()
    {
        var answer = await CallAsync<StoreCartGroupValidateResponseDTO>(await LoggedInAsync(), Ops.StoreCart.StoreCartGroupValidations,
            new StoreCartGroupValidateRequestDTO { Entity = Cart(Rice, 2) });

        Assert.Equal((false, "STORECART_ERROR_MINIMUM_ORDER_AMOUNT"), (answer.Successful, answer.ErrorCode));
        Assert.Contains("mínimo es de $ 20.000", answer.UserMessage);
        Assert.Equal(6400m, answer.Entity.Totals.TotalOrder);
    }

    [Fact]
    public async Task CreatingAnOrder_EmptiesTheSavedCart_GivesThePaymentUrl_AndIsSummarised()
    {
        var proxy = await LoggedInAsync();

        var created = await CallAsync<CreateOrderGroupResponseDTO>(proxy, Ops.Trade.CreateOrderGroup,
            new CreateOrderGroupRequestDTO { Entity = Cart(Soap, 3, paymentMethod: "PSE") });
        var saved = await CallAsync<StoreCartGetSavedResponseDTO>(proxy, Ops.StoreCart.GetSaved, new StoreCartGetSavedRequestDTO { CustomerAddressId = Cafeteria });

        Assert.True(created.Successful, created.UserMessage);
        var order = Assert.Single(created.Entity.Orders);
        Assert.Equal(OrderStatus.Unpaid, order.OrderStatus);
        Assert.Equal($"https://pagos.talvodex.co/pse/PED-{order.Code:D6}", order.PaymentTransactionMessage);
        Assert.Empty(saved.Entity.StoreItemCartCollection);

        var summary = await CallAsync<StoreOrderSummaryResponseDTO>(proxy, Ops.OrderManager.GetOrderSummary, new StoreOrderSummaryRequestDTO { OrderId = order.Id });

        Assert.True(summary.Successful, summary.UserMessage);
        Assert.Equal((order.Code, false, OrderStatus.PaymentError), (summary.Entity.Code, summary.Entity.OrderStatusSuccess, summary.Entity.OrderStatus));
        var line = Assert.Single(summary.Entity.Details);
        Assert.Equal(("Jabón en barra x3", 3), (line.ProductName, line.Quantity));
        Assert.Equal([("Subtotal", "$ 22.500"), ("IVA", "$ 4.275"), ("Total", "$ 26.775")], summary.Entity.SubTotals.Select(s => (s.Label, s.ValueFormatted)));
    }
}
