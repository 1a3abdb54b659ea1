// TalvoDex backend stand-in for this project (not the real TalvoDex backend): the customer's saved cards (deleting one,
// keeping one the gateway tokenised) and a stand-in of the Wompi card gateway on the same port (/gateway/wompi/v1/...)
// answering in the shape the app's WompiProxy reads. No full card number is ever kept.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using OnlinePayments.Core.DTO.CreditCard;
using OnlinePayments.Core.DTO.TokenizedCard;
using Ops = TalvoDex.Core.Shared.OperationNames;

namespace TalvoDexServer;

public static class CardOperations
{
    public static void Register(IDictionary<string, Func<Call, Reply>> handlers)
    {
        handlers[Ops.CustomerManaged.DeleteCreditCard] = call => CheckoutOperations.WithCustomer(call, new DeleteCreditCardResponseDTO(), (_, customer) => Delete(call, customer));
        handlers[Ops.CustomerManaged.CreateTokenizedCard] = call => CheckoutOperations.WithCustomer(call, new TokenizedCardResponseDTO(), (_, customer) => Keep(call, customer));
    }

    /// <summary>Deletes one of the caller's cards by its token; another customer's or an unknown token → CARD_NOT_FOUND.</summary>
    private static Reply Delete(Call call, CustomerRecord customer)
    {
        var token = call.Read<DeleteCreditCardRequestDTO>().CreditCardToken;
        return new Reply(call.Store.Data.CreditCards.RemoveAll(c => c.CustomerId == customer.Id && c.Token == token) > 0
            ? new DeleteCreditCardResponseDTO { Success = true }
            : new DeleteCreditCardResponseDTO { ErrorType = "CARD_NOT_FOUND", ErrorDescription = "No encontramos esa tarjeta entre las tuyas." });
    }

    /// <summary>
    /// Keeps a card the gateway tokenised for the caller: token, brand, masked number (from the last four), BIN, expiry
    /// (a two-digit year becomes 20yy) and holder. The request carries no full number. An incomplete or expired card is
    /// refused (Success false); a token kept already is not added again.
    /// </summary>
    private static Reply Keep(Call call, CustomerRecord customer)
    {
        var card = call.Read<TokenizedCardRequestDTO>();
        var month = card.ExpMonth?.Trim().PadLeft(2, '0') ?? "";
        var year = card.ExpYear?.Trim() is { Length: 2 } yy ? "20" + yy : card.ExpYear?.Trim() ?? "";
        var valid = !string.IsNullOrWhiteSpace(card.TokenId) && card.LastFour is { Length: 4 } && card.LastFour.All(char.IsDigit)
                    && card.Bin is { Length: >= 6 } && card.Bin.All(char.IsDigit) && int.TryParse(month, out var m) && m is >= 1 and <= 12
                    && int.TryParse(year, out var y) && y is >= 2000 and < 2100 && new DateTime(y, m, 1).AddMonths(1) > DateTime.Today;
        if (!valid) return new Reply(new TokenizedCardResponseDTO { Success = false });
        if (!call.Store.Data.CreditCards.Any(c => c.CustomerId == customer.Id && c.Token == card.TokenId))
            call.Store.Data.CreditCards.Add(new CreditCardRecord
            {
                CustomerId = customer.Id, Token = card.TokenId, Type = card.Brand?.Trim().ToUpperInvariant() ?? "", Number = "**** **** **** " + card.LastFour,
                Bin = card.Bin![..6], ExpiryMonth = month, ExpiryYear = year, HolderName = card.CardHolder?.Trim().ToUpperInvariant() ?? ""
            });
        return new Reply(new TokenizedCardResponseDTO { Success = true });
    }

    // ---- the Wompi gateway stand-in ---------------------------------------------------------------

    /// <summary>
    /// GET /gateway/wompi/v1/merchants/{public key} (the app's AcceptanceTokenUrl + PublicKey: the acceptance token and
    /// the terms' permalink) and POST /gateway/wompi/v1/tokens/cards (the app's TokenizeCardUrl).
    /// </summary>
    public static void MapGateway(WebApplication app)
    {
        app.MapGet("/gateway/wompi/v1/merchants/{publicKey?}", (string? publicKey) => Json(200, new JObject
        {
            ["data"] = new JObject
            {
                ["name"] = "TalvoDex (stand-in)", ["public_key"] = publicKey ?? "",
                ["presigned_acceptance"] = new JObject
                {
                    ["acceptance_token"] = "acc_stand_in_" + Store.NewSecret(12), ["permalink"] = "https://www.talvodex.co/terminos-y-condiciones", ["type"] = "END_USER_POLICY"
                }
            },
            ["meta"] = new JObject()
        }));
        app.MapPost("/gateway/wompi/v1/tokens/cards", async (HttpRequest http) =>
        {
            using var reader = new StreamReader(http.Body);
            JObject? card;
            try { card = JsonConvert.DeserializeObject<JObject>(await reader.ReadToEndAsync()); }
            catch (JsonException) { card = null; }
            var (status, body) = Tokenize(card ?? new JObject());
            return Json(status, body);
        });
    }

    private static IResult Json(int status, JObject body) => Results.Content(body.ToString(Formatting.None), "application/json; charset=utf-8", null, status);

    /// <summary>
    /// Wompi's card tokenisation: a number of 13 to 19 digits passing the Luhn check, a 3-4 digit CVC, a month and a
    /// two- or four-digit year not past, and the holder's name (5+ characters) → 201 {"status":"CREATED","data":{id
    /// tok_stand_in_…, brand from the first digit, last_four, bin…}}; else 422 {"error":{"type":"INPUT_VALIDATION_ERROR",
    /// "messages":{field:[…]}}} (the app's HttpProxy throws on it and WompiProxy answers Status ERROR).
    /// </summary>
    internal static (int Status, JObject Body) Tokenize(JObject card)
    {
        string Text(string key) => card[key]?.Type is JTokenType.String or JTokenType.Integer ? card[key]!.ToString().Trim() : "";
        var number = Text("number").Replace(" ", "").Replace("-", "");
        var (cvc, month, year, holder) = (Text("cvc"), Text("exp_month"), Text("exp_year"), Text("card_holder"));
        var errors = new JObject();
        if (number.Length is < 13 or > 19 || !number.All(char.IsDigit) || !Luhn(number)) errors["number"] = new JArray("El número de la tarjeta no es válido.");
        if (cvc.Length is < 3 or > 4 || !cvc.All(char.IsDigit)) errors["cvc"] = new JArray("El código de seguridad debe tener 3 o 4 dígitos.");
        if (!int.TryParse(month, out var m) || m is < 1 or > 12 || year.Length is not (2 or 4) || !int.TryParse(year, out var y)
            || new DateTime(year.Length == 2 ? 2000 + y : y, m, 1).AddMonths(1) <= DateTime.Today)
            errors["exp_year"] = new JArray("La fecha de vencimiento no es válida o ya pasó.");
        if (holder.Length < 5) errors["card_holder"] = new JArray("Escribe el nombre como aparece en la tarjeta.");
        if (errors.HasValues) return (422, new JObject { ["error"] = new JObject { ["type"] = "INPUT_VALIDATION_ERROR", ["messages"] = errors } });

        var brand = number[0] switch { '4' => "VISA", '2' or '5' => "MASTERCARD", '3' => "AMEX", _ => "OTHER" };
        var now = DateTime.UtcNow;
        return (201, new JObject
        {
            ["status"] = "CREATED",
            ["data"] = new JObject
            {
                ["id"] = "tok_stand_in_" + Store.NewSecret(12), ["created_at"] = now, ["brand"] = brand, ["name"] = $"{brand}-{number[^4..]}",
                ["last_four"] = number[^4..], ["bin"] = number[..6], ["exp_year"] = year, ["exp_month"] = month, ["card_holder"] = holder, ["expires_at"] = now.AddMonths(6)
            }
        });
    }

    /// <summary>The Luhn check: from the right, every second digit doubled (minus 9 above 9); the sum ends in 0.</summary>
    internal static bool Luhn(string digits) =>
        digits.Reverse().Select((c, i) => (c - '0') * (i % 2 == 1 ? 2 : 1)).Sum(d => d > 9 ? d - 9 : d) % 10 == 0;
}
