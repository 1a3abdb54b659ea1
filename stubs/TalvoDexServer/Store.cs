// TalvoDex backend stand-in for this project (not the real TalvoDex backend): the data it keeps.
// Loaded from Data/seed.json (plain JSON, one list per kind) and kept in memory for this server instance only.
using System.Security.Cryptography;
using Evmeria.Core.Shared.Enums;
using Newtonsoft.Json;
using TalvoDex.Core.Shared.Enums;

namespace TalvoDexServer;

public sealed class SystemDefRecord { public Guid Id; public string Name = ""; public Guid RoleId; public string RoleName = ""; public string GroupName = ""; public int Type; }
public sealed class BranchOfficeRecord { public Guid Id; public string Code = ""; public string Name = ""; public string Description = ""; public string AlternativeName = ""; public string City = ""; public bool IsDefault; }
public sealed class ExternalLogin { public int Provider; public string Key = ""; }
public sealed class UserRecord
{
    public Guid Id; public string Username = ""; public string Email = ""; public string PhoneNumber = "";
    public string FirstName = ""; public string LastName = ""; public int Status; public string UserType = "";
    public string? Comments; public List<Guid> BranchOfficeIds = new(); public string PasswordHash = "";
    public List<ExternalLogin> ExternalLogins = new(); public List<string> Restrictions = new();
    /// <summary>The consents given in "Mi Cuenta": when the terms were accepted (null = not yet) and whether promotions may be sent.</summary>
    public DateTime? TermsAcceptedAt; public bool ReceivePromotionalCommunications;
}
public sealed class CustomerRecord
{
    public Guid Id; public Guid UserId; public string Code = ""; public string DocumentType = ""; public string DocumentNumber = "";
    public string Name = ""; public string BusinessName = ""; public int BusinessUnitId; public Guid BranchOfficeId;
    public decimal CreditLimit; public bool Blocked; public string CustomerGroup = "";
    /// <summary>Money in the customer's favour ("Saldo a Favor" in Mi Cuenta).</summary>
    public decimal PositiveBalance;
}
public sealed class AddressRecord
{
    public Guid Id; public Guid CustomerId; public string ReferenceCode = ""; public string Name = ""; public string Street = "";
    public string Neighborhood = ""; public string City = ""; public string State = ""; public Guid BranchOfficeId; public Guid ZoneId; public bool IsDefault;
}
/// <summary>Geography for the address form: a department (state), its cities (an office serves the city of its BranchOfficeRecord.City) and their neighbourhoods.</summary>
public sealed class StateRecord { public Guid Id; public string Code = ""; public string Name = ""; }
public sealed class CityRecord { public Guid Id; public Guid StateId; public string Code = ""; public string Name = ""; }
public sealed class NeighborhoodRecord { public Guid Id; public Guid CityId; public string Code = ""; public string Name = ""; }
/// <summary>A street type of the address form: Code is the prefix written in the address; without nomenclature the address is the complement typed.</summary>
public sealed class StreetTypeRecord { public Guid Id; public string Name = ""; public string Code = ""; public bool RequiresNomenclature; }
/// <summary>A store category; Behaviour (a MenuSpecificBehaviourEnum name, e.g. Jalleno) makes it an option that opens no products.</summary>
public sealed class CategoryRecord { public Guid Id; public Guid? ParentId; public string Name = ""; public int Sort; public string Image = ""; public string? Behaviour; }
public sealed class ManufacturerRecord { public Guid Id; public string Name = ""; public string Image = ""; }
public sealed class BrandRecord { public Guid Id; public string Name = ""; public Guid ManufacturerId; }
/// <summary>A product of a kit (type KD): how many the kit brings and how many the customer may choose.</summary>
public sealed class KitComponentRecord { public Guid ProductId; public int Quantity; public int MinQuantity; public int MaxQuantity; }
public sealed class ProductRecord
{
    public Guid Id; public string Sku = ""; public string Name = ""; public string Description = ""; public Guid CategoryId;
    public Guid ManufacturerId; public Guid BrandId; public string Type = "P"; public decimal Price; public decimal DiscountPercent;
    public decimal TaxPercent; public int Stock; public int CustomerLimit; public string Unit = ""; public string Image = "";
    public List<string> Images = new(); public List<KitComponentRecord> Components = new();
    /// <summary>The branch offices that sell it (none = all) and the stock of an office when it differs from <see cref="Stock"/>.</summary>
    public List<Guid> BranchOfficeIds = new(); public Dictionary<Guid, int> StockByBranchOffice = new();
    /// <summary>The marking types (MarkingTypes) it can be personalised with; none = it cannot be marked.</summary>
    public List<Guid> MarkingTypeIds = new();

    public bool SoldAt(Guid branchOfficeId) => BranchOfficeIds.Count == 0 || BranchOfficeIds.Contains(branchOfficeId);
    public decimal NewPrice() => Math.Round(Price * (1 - DiscountPercent / 100m), 0);
}
/// <summary>
/// A banner or popup: Style is a BannerStyleEnum name, Sections the BannerSection names it shows in, CategoryIds the
/// categories (or departments) it belongs to, NavigationType a BannersPopUpNavigationTypeEnum name and NavigationId the
/// category or product it opens.
/// </summary>
public sealed class BannerRecord
{
    public Guid Id; public string Description = ""; public string Image = ""; public string Style = ""; public int Ordinal;
    public List<string> Sections = new(); public List<Guid> CategoryIds = new(); public List<Guid> BranchOfficeIds = new();
    public string NavigationType = "NoNavigation"; public Guid? NavigationId; public bool HideShoppingButton;
}
/// <summary>A marking specification type: its Title is what the app lists; a deleted one stays, IsDeleted.</summary>
public sealed class MarkingSpecsTypeRecord { public Guid Id; public string Title = ""; public bool IsDeleted; }
/// <summary>A marking specification of a type (MarkingSpecsDTO carries only its type and whether it is deleted).</summary>
public sealed class MarkingSpecRecord { public Guid SpecsTypeId; public bool IsDeleted; }
/// <summary>
/// A way to mark a product: InternalCode is a BottleMarkingTypeEnum code (TEXT, IMG, BOTH), Mark its name, Price what
/// each marked unit costs and PositionIds the MarkingPositions where it may go.
/// </summary>
public sealed class MarkingTypeRecord { public Guid Id; public string InternalCode = ""; public string Mark = ""; public decimal Price; public List<Guid> PositionIds = new(); }
public sealed class MarkingPositionRecord { public Guid Id; public string Position = ""; }
/// <summary>A predefined marking message; only the Active ones are offered.</summary>
public sealed class MarkingMessageRecord { public string Message = ""; public bool Active; }
/// <summary>A chosen component of a kit line: the product and how many of it each kit brings.</summary>
public sealed class ComponentLineRecord { public Guid InternalId; public Guid ProductId; public int Quantity; }
/// <summary>A cart or order line; InternalId is the app's line id, Components the chosen composition of a kit (none = its default one).</summary>
public sealed class LineRecord
{
    public Guid InternalId; public Guid ProductId; public int Quantity; public decimal UnitPrice; public decimal TaxPercent;
    public List<ComponentLineRecord> Components = new();
    /// <summary>The markings the app sent with the line (StoreItemCartDTO.Markings), priced again when the cart is read.</summary>
    public List<TalvoDex.Core.DTO.StoreCartMarkingDTO> Markings = new();
}
public sealed class CartRecord { public Guid Id; public string ClientCartId = ""; public Guid CustomerId; public Guid AddressId; public string? CouponCode; public List<LineRecord> Items = new(); }
/// <summary>A favourite list of a customer: its name and the products in it (ProductIds, in the order they were added).</summary>
public sealed class FavoriteListRecord { public Guid Id; public Guid CustomerId; public string Name = ""; public DateTime Created; public List<Guid> ProductIds = new(); }
public sealed class OrderRecord
{
    public Guid Id; public string Number = ""; public Guid CustomerId; public Guid AddressId; public DateTime Date;
    public string Status = ""; public string? CouponCode; public List<LineRecord> Items = new();
    /// <summary>Status is an OrderStatus name; PaymentMethod the code of its PaymentMethods entry; Delivery the chosen slot.</summary>
    public string PaymentMethod = ""; public string? Delivery;
    /// <summary>Amounts when it was placed: products at discounted prices before tax, coupon, markings and total (tax = the rest).</summary>
    public decimal Subtotal, CouponDiscount, Marking, Total;
    /// <summary>The card it was paid with (type and masked number, from CreditCards) and the customer's rating once given (Rating.Save; an order is rated once).</summary>
    public string? CardType, CardNumber; public int? RatingScore; public string? RatingComment;
}
/// <summary>
/// An order placed outside the app (by a sales advisor): Status is an OrderStatus name, PaymentMethod the terms shown,
/// Items its lines (UnitPrice before tax), and the seller, sales zone and transporter the "external orders" list shows.
/// </summary>
public sealed class ExternalOrderRecord
{
    public string Number = ""; public Guid CustomerId; public Guid AddressId; public DateTime Date; public string Status = ""; public string PaymentMethod = "";
    public string SalesZone = ""; public string SellerName = ""; public string SellerMobile = ""; public string TransporterName = ""; public string VehiclePlate = "";
    public List<LineRecord> Items = new(); public int? RatingScore; public string? RatingComment;
}
public sealed class InvoiceRecord { public Guid Id; public string Number = ""; public Guid CustomerId; public Guid OrderId; public DateTime IssueDate; public DateTime DueDate; public decimal Amount; public decimal Balance; }
/// <summary>A gift bonus of a customer: Balance is what is left of Amount until ValidUntil.</summary>
public sealed class GiftBonusRecord { public string Code = ""; public Guid CustomerId; public decimal Amount; public decimal Balance; public DateTime ValidUntil; }
public sealed class CouponRecord { public string Code = ""; public string Description = ""; public decimal DiscountPercent; public decimal MinimumAmount; public DateTime ValidUntil; public bool Active; }
/// <summary>A way to pay at checkout: Code is the InternalCode the app sends back, MaximumAmount 0 = no limit.</summary>
public sealed class PaymentMethodRecord { public Guid Id; public string Code = ""; public string Name = ""; public PaymentMethodType Type; public int Sort; public decimal MaximumAmount; public string Icon = ""; }
/// <summary>A customer's card kept by the payment gateway (only its token and masked number).</summary>
public sealed class CreditCardRecord { public Guid CustomerId; public string Token = ""; public string Type = ""; public string Number = ""; public string Bin = ""; public string ExpiryMonth = ""; public string ExpiryYear = ""; public string HolderName = ""; }
/// <summary>The policies a customer group accepts at checkout.</summary>
public sealed class PolicyRecord { public Guid Id; public string CustomerGroup = ""; public string Text = ""; public bool IsDeleted; }
/// <summary>A question asked at checkout when the cart holds products of a department (ClassificationId); Options[0] accepts, Options[1] refuses.</summary>
public sealed class ClassificationMessageRecord { public Guid Id; public Guid ClassificationId; public string Message = ""; public List<MessageOptionRecord> Options = new(); }
public sealed class MessageOptionRecord { public Guid Id; public string Answer = ""; public string? Title; public string? Text; }
public sealed class ZoneRecord { public Guid Id; public string Name = ""; public Guid? BranchOfficeId; public string ReferenceCode = ""; }
public sealed class FunctionalityRecord { public string Name = ""; public string Value = ""; public string ApplyTo = ""; }
public sealed class ClientMessageRecord { public string MessageType = ""; public string Title = ""; public string Subtitle = ""; public string Message = ""; }
public sealed class ScreenMessageRecord
{
    public int Id; public bool UserLogged; public string GreetingMessage = ""; public string? AdditionalText; public string ResourceUrl = "";
    public string? GreetingsTextColor; public string? AdditionalTextColor; public bool OnlyDisplayImage; public string? FooterMaskColor;
    public double FooterMaskOpacity; public Guid? BranchOfficeId;
}
public sealed class AppVersionRecord { public string Platform = ""; public string MinimumVersion = ""; public string LatestVersion = ""; public string StoreUrl = ""; public string ImageUrl = ""; }
public sealed class CultureRecord { public string Name = ""; public string Country = ""; public string CountryName = ""; public string FlagUlr = ""; public string CurrencyFormat = ""; public string DateFormat = ""; public bool Enabled; }
/// <summary>Sign-up lookups: a document type (Code = a customer's DocumentType), an agreement code, a business type of the B2B form with its associations, and a code/name pair (CIIU codes, fiscal responsibilities, tributes).</summary>
public sealed class IdentificationTypeRecord { public Guid Id; public string Code = ""; public string Name = ""; }
public sealed class AgreementCodeRecord { public Guid Id; public string Code = ""; public string Company = ""; public Guid BusinessUnitId; public bool Active; public DateTime ValidUntil; }
public sealed class BusinessTypeRecord { public Guid Id; public Guid BusinessTypeId; public string Code = ""; public string Name = ""; public Guid BusinessUnitId; public string BusinessUnit = ""; public List<AssociationRecord> Associations = new(); }
public sealed class AssociationRecord { public Guid Id; public string Description = ""; }
public sealed class CodeNameRecord { public string Code = ""; public string Name = ""; }
/// <summary>A user's security question: Key is a UIMessageKeyEnum name; the answer is compared ignoring case and accents (a date as dd-MMM-yyyy).</summary>
public sealed class SecurityQuestionRecord { public Guid UserId; public string Key = ""; public string Question = ""; public string Answer = ""; }
/// <summary>A B2B registration request under review (Status Pending, Approved or Rejected): what the app sent (without the password) and its photos and RUT.</summary>
public sealed class RegistrationRequestRecord
{
    public Guid Id; public Guid IdentificationTypeId; public string Identification = ""; public string Email = ""; public string Status = "Pending"; public DateTime Date;
    public string PasswordHash = ""; public TalvoDex.Core.DTO.Entity.RegistrationCustomerRequestDTO? Request; public List<RegistrationImageRecord> Images = new();
}
public sealed class RegistrationImageRecord { public string Type = ""; public string Name = ""; public string Content = ""; }

// ---- invoices, documents, advisors, tips, alliances and notifications (DocumentOperations) ----
/// <summary>A payment the customer made (the payment history); Voucher is its cash receipt.</summary>
public sealed class PaymentRecord { public Guid CustomerId; public string Invoice = ""; public DateTime InvoiceDate; public decimal Amount; public DateTime Date; public string Voucher = ""; }
/// <summary>A payment of invoices started in the app (PayBill): the amount paid of each invoice, the positive balance used, Pending until the gateway page approves it.</summary>
public sealed class InvoicePaymentRecord { public Guid Id; public Guid CustomerId; public DateTime Created; public Dictionary<Guid, decimal> Invoices = new(); public decimal PositiveBalance; public string Status = "Pending"; public string? ReturnUrl; }
/// <summary>A sales advisor of a customer's address, with the customer's last rating of the advisor.</summary>
public sealed class SellerRecord { public Guid Id; public Guid CustomerId; public Guid AddressId; public string Code = ""; public string Name = ""; public string PhoneNumber = ""; public string Periodicity = ""; public string VisitDay = ""; public int? RatingScore; public string? RatingComment; }
/// <summary>A tips category (ParentId null) or sub-category.</summary>
public sealed class ContentCategoryRecord { public Guid Id; public Guid? ParentId; public string Name = ""; public string Image = ""; public short Sort; }
/// <summary>A tip: Type Text (an HTML page of Body), Document (a PDF of Body) or Link (Url); shown at BranchOfficeIds (none = all).</summary>
public sealed class ContentRecord { public Guid Id; public Guid CategoryId; public string Title = ""; public string Description = ""; public string Type = ""; public string Body = ""; public string? Url; public string Image = ""; public bool AllowDownload; public List<Guid> BranchOfficeIds = new(); }
/// <summary>A user's rating of a tip, or (Rating null) a download of it.</summary>
public sealed class ContentUseRecord { public Guid Id; public Guid ContentId; public Guid UserId; public decimal? Rating; public DateTime Date; }
/// <summary>A partner site: Type is the option's behaviour (Alliance, Moviired, OffCorss); UrlFormat takes {0} customer code, {1} token, {2} address code.</summary>
public sealed class AllianceRecord { public Guid Id; public string Type = ""; public string Name = ""; public string UrlFormat = ""; public List<string> ClosingUrls = new(); }
/// <summary>An electronic document (Type: Factura, Nota Crédito, Nota Débito) of a customer.</summary>
public sealed class ElectronicDocumentRecord { public string Number = ""; public Guid CustomerId; public string Type = ""; public decimal Amount; public DateTime IssueDate; public string? Reference; }
public sealed class NotificationRecord { public Guid Id; public Guid CustomerId; public string Type = ""; public string Title = ""; public string Summary = ""; public string Html = ""; public DateTime Date; public DateTime? ExpiresOn; public bool Read; }
/// <summary>A file the server built (statement, certificate, document), served at /documents/{Token}/{FileName}.</summary>
public sealed class FileRecord { public string Token = ""; public Guid CustomerId; public string Kind = ""; public string FileName = ""; public string ContentType = ""; public byte[] Bytes = []; public DateTime Created; }

/// <summary>The seed file's shape.</summary>
public sealed class SeedData
{
    public List<SystemDefRecord> SystemDefs = new();
    public List<BranchOfficeRecord> BranchOffices = new();
    public List<UserRecord> Users = new();
    public List<CustomerRecord> Customers = new();
    public List<AddressRecord> Addresses = new();
    public List<StateRecord> States = new();
    public List<CityRecord> Cities = new();
    public List<NeighborhoodRecord> Neighborhoods = new();
    public List<StreetTypeRecord> StreetTypes = new();
    public List<CategoryRecord> Categories = new();
    public List<ManufacturerRecord> Manufacturers = new();
    public List<BrandRecord> Brands = new();
    public List<ProductRecord> Products = new();
    public List<BannerRecord> Banners = new();
    public List<MarkingSpecsTypeRecord> MarkingSpecsTypes = new();
    public List<MarkingSpecRecord> MarkingSpecs = new();
    public List<MarkingTypeRecord> MarkingTypes = new();
    public List<MarkingPositionRecord> MarkingPositions = new();
    public List<MarkingMessageRecord> MarkingMessages = new();
    public List<CartRecord> Carts = new();
    public List<FavoriteListRecord> FavoriteLists = new();
    public List<OrderRecord> Orders = new();
    public List<ExternalOrderRecord> ExternalOrders = new();
    public List<InvoiceRecord> Invoices = new();
    public List<CouponRecord> Coupons = new();
    public List<PaymentMethodRecord> PaymentMethods = new();
    public List<CreditCardRecord> CreditCards = new();
    public List<PolicyRecord> AcceptancePolicies = new();
    public List<ClassificationMessageRecord> ClassificationMessages = new();
    public List<GiftBonusRecord> GiftBonuses = new();
    public List<ZoneRecord> Zones = new();
    public List<FunctionalityRecord> PlatformFunctionalities = new();
    public List<ClientMessageRecord> ClientMessages = new();
    public List<ScreenMessageRecord> ScreenMessages = new();
    public List<AppVersionRecord> AppVersions = new();
    public List<PaymentRecord> Payments = new();
    public List<InvoicePaymentRecord> InvoicePayments = new();
    public List<SellerRecord> Sellers = new();
    public List<ContentCategoryRecord> ContentCategories = new();
    public List<ContentRecord> Contents = new();
    public List<ContentUseRecord> ContentUses = new();
    public List<AllianceRecord> Alliances = new();
    public List<ElectronicDocumentRecord> ElectronicDocuments = new();
    public List<NotificationRecord> Notifications = new();
    public Dictionary<string, string> UILabels = new();
    public Dictionary<string, string> AccountLabels = new();
    public Dictionary<string, string> Settings = new();
    public CultureRecord Culture = new();
    public List<IdentificationTypeRecord> IdentificationTypes = new();
    public List<AgreementCodeRecord> AgreementCodes = new();
    public List<BusinessTypeRecord> BusinessTypes = new();
    public List<CodeNameRecord> CiiuCodes = new();
    public List<CodeNameRecord> FiscalResponsabilities = new();
    public List<CodeNameRecord> Tributes = new();
    public List<SecurityQuestionRecord> SecurityQuestions = new();
    public List<RegistrationRequestRecord> RegistrationRequests = new();
}

public sealed record Session(string Token, Guid UserId, Guid SystemDefId, DateTime ExpiresAt);
public sealed record IssuedCode(Guid UserId, string Code, DateTime ExpiresAt);
public sealed record IssuedLink(Guid UserId, AccessLinkType Type, DateTime ExpiresAt);

/// <summary>All the stand-in's data plus the state it creates: sessions, one-time codes, access links, sent mail, kit offices.</summary>
public sealed class Store
{
    public required SeedData Data { get; init; }
    public TimeSpan SessionLifetime { get; init; } = TimeSpan.FromDays(7);
    public TimeSpan CodeLifetime { get; init; } = TimeSpan.FromMinutes(10);
    public TimeSpan LinkLifetime { get; init; } = TimeSpan.FromMinutes(30);
    public string LinkFormat { get; init; } = "talvodex://access?code={0}";
    /// <summary>A minimum app version that overrides the seed's (setting MinimumAppVersion), to make the app ask for an update.</summary>
    public string? MinimumAppVersion { get; init; }

    public Dictionary<string, Session> Sessions { get; } = new();
    public Dictionary<(Guid UserId, OTPType Type), IssuedCode> Codes { get; } = new();
    public Dictionary<string, IssuedLink> Links { get; } = new();
    /// <summary>Messages the stand-in "sent" (recovery mail, codes); also written to the log.</summary>
    public List<string> Outbox { get; } = new();
    /// <summary>The file where each sent message is appended, one line a message (setting OutboxFile).</summary>
    public string OutboxFile { get; init; } = Path.Combine(Path.GetTempPath(), "talvodex-outbox.log");
    /// <summary>The branch office a kit composition (its InternalId) was shown for, for the kit validation that follows.</summary>
    public Dictionary<Guid, Guid> KitBranchOffices { get; } = new();
    /// <summary>The checkout questions (ClassificationMessages) each user has accepted.</summary>
    public HashSet<(Guid UserId, Guid MessageId)> AcceptedMessages { get; } = new();
    /// <summary>Verification codes by registration id (RegId) with the status a right code answers (VerifyAccountViewModelBase waits for Involved, the change-password check for Valid).</summary>
    public Dictionary<Guid, (IssuedCode Code, TalvoDex.Core.DTO.Enums.VerificationStatus Valid)> Verifications { get; } = new();
    /// <summary>The security question asked in each requisition, and the users who answered one right.</summary>
    public Dictionary<Guid, SecurityQuestionRecord> Requisitions { get; } = new();
    public HashSet<Guid> AnsweredQuestions { get; } = new();
    /// <summary>Whether the payment gateway stand-in approves card and bank-transfer payments (setting ApprovePayments; it declines by default).</summary>
    public bool ApprovePayments { get; set; }
    /// <summary>Sessions whose user validated a verification code (VerificationCode.ValidateVerificationCode), until when: the statement and certificate PDFs need it.</summary>
    public Dictionary<string, DateTime> VerifiedSessions { get; } = new();
    /// <summary>Files built for the customers, by token.</summary>
    public Dictionary<string, FileRecord> Files { get; } = new();

    public static Store Load(string seedPath, IConfiguration? settings = null)
    {
        var data = JsonConvert.DeserializeObject<SeedData>(File.ReadAllText(seedPath))
                   ?? throw new InvalidDataException($"Empty seed file {seedPath}");
        return new Store
        {
            Data = data,
            SessionLifetime = TimeSpan.FromDays(settings?.GetValue("SessionTimeoutInDays", 7) ?? 7),
            CodeLifetime = TimeSpan.FromMinutes(settings?.GetValue("SecurityCodeTimeoutInMinutes", 10) ?? 10),
            LinkLifetime = TimeSpan.FromMinutes(settings?.GetValue("AccessLinkTimeoutInMinutes", 30) ?? 30),
            LinkFormat = settings?["AccessLinkFormat"] ?? "talvodex://access?code={0}",
            MinimumAppVersion = settings?["MinimumAppVersion"],
            ApprovePayments = settings?.GetValue("ApprovePayments", false) ?? false,
            OutboxFile = settings?["OutboxFile"] ?? Path.Combine(Path.GetTempPath(), "talvodex-outbox.log")
        };
    }

    /// <summary>A user by user name, e-mail or mobile number (case-insensitive).</summary>
    public UserRecord? FindUser(string? name)
    {
        if (string.IsNullOrWhiteSpace(name)) return null;
        name = name.Trim();
        return Data.Users.FirstOrDefault(u =>
            u.Username.Equals(name, StringComparison.OrdinalIgnoreCase) ||
            u.Email.Equals(name, StringComparison.OrdinalIgnoreCase) ||
            u.PhoneNumber == name);
    }

    public UserRecord? UserById(Guid id) => Data.Users.FirstOrDefault(u => u.Id == id);
    public CustomerRecord? CustomerOf(Guid userId) => Data.Customers.FirstOrDefault(c => c.UserId == userId);
    public AddressRecord? Address(Guid id) => Data.Addresses.FirstOrDefault(a => a.Id == id);
    public ProductRecord? Product(Guid id) => Data.Products.FirstOrDefault(p => p.Id == id);
    public CategoryRecord? Category(Guid id) => Data.Categories.FirstOrDefault(c => c.Id == id);
    public ManufacturerRecord? Manufacturer(Guid id) => Data.Manufacturers.FirstOrDefault(m => m.Id == id);
    public BrandRecord? Brand(Guid id) => Data.Brands.FirstOrDefault(b => b.Id == id);

    /// <summary>The branch office asked for, else the one of the address, else the default one.</summary>
    public Guid BranchOfficeOf(Guid branchOfficeId, Guid addressId) =>
        branchOfficeId != Guid.Empty ? branchOfficeId
        : Address(addressId)?.BranchOfficeId ?? Data.BranchOffices.FirstOrDefault(b => b.IsDefault)?.Id ?? Guid.Empty;

    /// <summary>Units on hand at an office; a kit has as many as its components allow.</summary>
    public int StockAt(ProductRecord product, Guid branchOfficeId)
    {
        var stock = OwnStockAt(product, branchOfficeId);
        foreach (var component in product.Components)
            stock = Math.Min(stock, Product(component.ProductId) is { } part ? StockAt(part, branchOfficeId) / Math.Max(component.Quantity, 1) : 0);
        return Math.Max(stock, 0);
    }
    /// <summary>Units of the product itself at an office (for a kit, not counting what its components allow).</summary>
    public static int OwnStockAt(ProductRecord product, Guid branchOfficeId) =>
        product.StockByBranchOffice.TryGetValue(branchOfficeId, out var own) ? own : product.Stock;
    public string Setting(string key, string fallback = "") => Data.Settings.TryGetValue(key, out var value) ? value : fallback;

    public Session OpenSession(UserRecord user, Guid systemDefId)
    {
        var session = new Session(NewSecret(32), user.Id, systemDefId, DateTime.UtcNow.Add(SessionLifetime));
        Sessions[session.Token] = session;
        return session;
    }

    /// <summary>The live session of a token, or null when the token is unknown, expired or its user is gone.</summary>
    public Session? FindSession(string? token)
    {
        if (string.IsNullOrEmpty(token) || !Sessions.TryGetValue(token, out var session)) return null;
        if (session.ExpiresAt < DateTime.UtcNow || UserById(session.UserId) is not { Status: 0 or 2 })
        {
            Sessions.Remove(token);
            return null;
        }
        return session;
    }

    public void CloseSessionsOf(Guid userId)
    {
        foreach (var token in Sessions.Where(s => s.Value.UserId == userId).Select(s => s.Key).ToList())
            Sessions.Remove(token);
    }

    public IssuedCode IssueCode(UserRecord user, OTPType type) => Codes[(user.Id, type)] = NewCode(user, type.ToString(), user);

    /// <summary>Issues a verification code of the user, sent to <paramref name="to"/> (its contact data when null); returns its RegId.</summary>
    public Guid IssueVerification(UserRecord user, TalvoDex.Core.DTO.Enums.VerificationStatus valid, UserRecord? to = null)
    {
        var regId = Guid.NewGuid();
        Verifications[regId] = (NewCode(user, "verificación", to ?? user), valid);
        return regId;
    }

    private IssuedCode NewCode(UserRecord user, string purpose, UserRecord to)
    {
        var code = new IssuedCode(user.Id, RandomNumberGenerator.GetInt32(0, 1_000_000).ToString("D6"), DateTime.UtcNow.Add(CodeLifetime));
        Send(to, $"Tu código TalvoDex ({purpose}) es {code.Code}");
        return code;
    }

    /// <summary>Checks and consumes a one-time code.</summary>
    public bool UseCode(UserRecord user, OTPType type, string? code)
    {
        if (!Codes.TryGetValue((user.Id, type), out var issued) || issued.ExpiresAt < DateTime.UtcNow || issued.Code != code?.Trim())
            return false;
        Codes.Remove((user.Id, type));
        return true;
    }

    public (string Code, IssuedLink Link) IssueLink(UserRecord user, AccessLinkType type)
    {
        var code = NewSecret(24);
        var link = new IssuedLink(user.Id, type, DateTime.UtcNow.Add(LinkLifetime));
        Links[code] = link;
        return (code, link);
    }

    public void Send(UserRecord user, string text)
    {
        var line = $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} {user.Email} / {user.PhoneNumber}: {text}";
        Outbox.Add(line);
        File.AppendAllText(OutboxFile, line + Environment.NewLine);
    }

    public static string NewSecret(int bytes) => Convert.ToHexString(RandomNumberGenerator.GetBytes(bytes)).ToLowerInvariant();
}
