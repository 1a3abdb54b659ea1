// Tests of the TalvoDex backend stand-in for this project (not the real backend): the customer's orders and cards,
// called the way MyOrdersViewModel, MyExternalOrdersViewModel, CreditCardViewModel and WompiProxy call them (external
// orders' date range, rating once, the card gateway's Luhn check and the kept card). Customer C-1001 (cliente@talvodex.co).
using System.Net;
using Evmeria.Core.Api.Helpers;
using Evmeria.Core.Extensions;
using Evmeria.Core.Network;
using Evmeria.Core.Network.Enums;
using Evmeria.Core.Proxy;
using Newtonsoft.Json.Linq;
using OnlinePayments.Core.DTO.CreditCard;
using OnlinePayments.Core.DTO.TokenizedCard;
using TalvoDex.Core.DTO;
using TalvoDex.Core.DTO.Entity;
using TalvoDex.Core.Shared.Enums;
using Xunit;
using Ops = TalvoDex.Core.Shared.OperationNames;

namespace TalvoDexServer.Tests;

public class OrderTests
{
    private static async Task<OperationProxy> LoggedInAsync()
    {
        var security = await StandIn.NewSecurityServiceAsync();
        await security.AuthenticateAsync(ApiHelper.GetLoginRequest("cliente@talvodex.co", "TalvoDex2026!"));
        return new OperationProxy(security);
    }

    private static async Task<T> CallAsync<T>(OperationProxy proxy, string operation, object? request = null) where T : class
    {
        var response = await proxy.ExecuteOperationAsync<T>(request is null ? ApiHelper.GetNewApiRequest(operation) : ApiHelper.GetNewApiRequest(operation, request));
        Assert.True(response.Data.Error is null, response.Data.ErrorDescription);
        return response.Data.Payload;
    }

    /// <summary>The gateway's card tokenisation URL on the stand-in's port (what PaymentProviderSettings:Wompi:Urls:TokenizeCardUrl points at).</summary>
    private static async Task<string> TokenizeCardUrlAsync()
    {
        await StandIn.EnsureStartedAsync();
        var format = Environment.GetEnvironmentVariable("ServerConfigs__0__EndPointConfiguration__PrimaryEndPointFormat")!;
        return new Uri(string.Format(format, "x", "y", "z")).GetLeftPart(UriPartial.Authority) + "/gateway/wompi/v1/tokens/cards";
    }

    [Fact]
    public async Task ExternalOrders_KeepToTheDateRange_AndOrdersComeNewestFirst()
    {
        var proxy = await LoggedInAsync();
        Task<OrderManagerExternalResponseDTO> ExternalAsync(DateTime? from, DateTime? to) => CallAsync<OrderManagerExternalResponseDTO>(proxy,
            Ops.OrderManager.GetAllExternalOrder, new OrderManagerExternalRequestDTO { CustomerIdentification = "52123456", ShowIn = "UIModules_ExternalOrders", StartDate = from, EndDate = to });

        var all = await ExternalAsync(null, null);
        var december = await ExternalAsync(new DateTime(2026, 12, 1), new DateTime(2026, 12, 31));
        var reversed = await ExternalAsync(new DateTime(2026, 12, 31), new DateTime(2026, 12, 1));
        var mine = await CallAsync<OrderSummaryCardCollectionResponseDTO>(proxy, Ops.StoreAccountOrder.GetAllLastOrderSummary, new OrderSummaryCardRequestDTO { ShowIn = "UIModules_MyOrders" });

        Assert.Equal(["EXT-46102", "EXT-45871"], all.ExternalOrders.Select(o => o.ReferenceCodeOrder));
        Assert.Equal(["EXT-46102"], december.ExternalOrders.Select(o => o.ReferenceCodeOrder));
        Assert.Equal((new DateTime(2026, 12, 1), new DateTime(2026, 12, 31)), (december.StartDate, december.EndDate));
        Assert.Equal((false, "INVALID_DATE_RANGE"), (reversed.Successful, reversed.ErrorCode));
        Assert.Equal([801L, 788L, 742L], mine.EntityCollection.Select(c => c.Code).Where(c => c is 801 or 788 or 742));
    }

    [Fact]
    public async Task AnOrderRatedOnce_IsRefusedTheSecondTime_AndNoLongerOffersRating()
    {
        var proxy = await LoggedInAsync();
        RatingSaveRequestDTO Rating(int score) => new()
        {
            Entity = new RatingSaveDTO { EntityReferenceCode = "EXT-45871", EntityType = RatingEntityTypeEnum.Order.ToString(), Score = score, Comment = "Todo bien" }
        };
        async Task<bool> OffersRatingAsync() => (await CallAsync<OrderManagerExternalResponseDTO>(proxy, Ops.OrderManager.GetAllExternalOrder,
                new OrderManagerExternalRequestDTO { CustomerIdentification = "52123456" }))
            .ExternalOrders.Single(o => o.ReferenceCodeOrder == "EXT-45871").AvailableCommandByUIModules.Any(o => o.ActionCommand == "Rating");

        var before = await OffersRatingAsync();
        var first = await CallAsync<RatingSaveResponseDTO>(proxy, Ops.Rating.Save, Rating(5));
        var second = await CallAsync<RatingSaveResponseDTO>(proxy, Ops.Rating.Save, Rating(1));

        Assert.True(before);
        Assert.True(first.Successful, first.UserMessage);
        Assert.Equal((false, "ORDER_ALREADY_RATED"), (second.Successful, second.ErrorCode));
        Assert.False(await OffersRatingAsync());
    }

    [Fact]
    public async Task Gateway_RefusesANumberFailingLuhn_TokenisesAValidOne_AndTheKeptCardHasNoFullNumber()
    {
        var url = await TokenizeCardUrlAsync();
        var http = new HttpProxy();
        object Card(string number) => new { number, cvc = "123", exp_month = "08", exp_year = "29", card_holder = "Carolina Rojas" };

        var refused = await Assert.ThrowsAsync<HttpRequestException>(() => http.PostAsync<JObject>(url, 7000, false, Card("4111111111111112"), null, ContentType.Json));
        var token = await http.PostAsync<JObject>(url, 7000, false, Card("4111 1111 1111 1111"), null, ContentType.Json);

        Assert.Equal(HttpStatusCode.UnprocessableEntity, refused.StatusCode);
        Assert.Equal("CREATED", (string?)token["status"]);
        var data = (JObject)token["data"]!;
        Assert.Equal(("VISA", "1111", "411111"), ((string?)data["brand"], (string?)data["last_four"], (string?)data["bin"]));
        Assert.StartsWith("tok_stand_in_", (string?)data["id"]);

        var proxy = await LoggedInAsync();
        var kept = await CallAsync<TokenizedCardResponseDTO>(proxy, Ops.CustomerManaged.CreateTokenizedCard, new TokenizedCardRequestDTO
        {
            TokenId = (string)data["id"]!, Status = "CREATED", Brand = (string)data["brand"]!, LastFour = (string)data["last_four"]!, Bin = (string)data["bin"]!,
            ExpMonth = (string)data["exp_month"]!, ExpYear = (string)data["exp_year"]!, CardHolder = (string)data["card_holder"]!, AcceptanceToken = "acc_stand_in_test"
        });
        var cards = await CallAsync<CreditCardCollectionResponseDTO>(proxy, Ops.CustomerManaged.GetCreditCardCollection);
        var deleted = await CallAsync<DeleteCreditCardResponseDTO>(proxy, Ops.CustomerManaged.DeleteCreditCard, new DeleteCreditCardRequestDTO { CreditCardToken = (string)data["id"]! });

        Assert.True(kept.Success);
        var card = Assert.Single(cards.Cards, c => c.CardToken == (string)data["id"]!);
        Assert.Equal(("VISA", "**** **** **** 1111", "2029", "CAROLINA ROJAS"), (card.CardType, card.CardNumber, card.CardExpiryYear, card.CardHolderName));
        Assert.DoesNotContain("4111111111111111", cards.ToJSON() + token.ToString());
        Assert.True(deleted.Success);
    }
}
