// TalvoDex backend stand-in for this project (not the real TalvoDex backend): the shopping-cart operations (a
// product's information for a cart line, recalculating and keeping the customer's cart, dynamic kits and their
// validation, the customer's gift bonus, whether a customer may buy), priced from the seed's catalogue in the app's own
// TalvoDex.Core.DTO types. The saved cart of StoreCart.GetSaved (StartOperations) is priced here too, so both agree.
using System.Globalization;
using Evmeria.Core.Shared.Helpers;
using TalvoDex.Core.DTO;
using TalvoDex.Core.Shared.Enums;
using static TalvoDexServer.StartOperations;
using Ops = TalvoDex.Core.Shared.OperationNames;

namespace TalvoDexServer;

public static class CartOperations
{
    private const string Kit = "KD";
    /// <summary>The one distributor the stand-in sells for (DistributorReferenceCode of the checkout's carts).</summary>
    internal const string Distributor = "TDX";

    /// <summary>StoreCart.Save is not among the app's OperationNames: the app keeps its cart through RecalculateStoreCart.</summary>
    public static readonly string SaveCart = OperationHelper.GetOperationName(Ops.StoreCart.GroupName, "Save");

    public static void Register(IDictionary<string, Func<Call, Reply>> handlers)
    {
        handlers[Ops.Inventory.GetProductInformationForStoreCart] = ProductInformation;
        handlers[Ops.StoreCart.RecalculateStoreCart] = call => new Reply(Recalculate(call.Store, Sent(call), CallerCustomer(call)));
        handlers[SaveCart] = call => ForCustomer(call, (_, _, customer) => Recalculate(call.Store, Sent(call), customer));
        handlers[Ops.StoreCart.GetDynamicKitInformation] = KitInformation;
        handlers[Ops.DynamicKitManager.StoreCartDynamicKitValidations] = ValidateKits;
        handlers[Ops.BonusGift.Get] = call => ForCustomer(call, (_, _, customer) => GiftBonus(call, customer));
        handlers[Ops.CustomerInvoicePaymentHeader.EnableBuyCustomerBlocked] = call => ForCustomer(call, (_, _, customer) => EnableBuy(call.Store, customer));
    }

    // ---- pricing ---------------------------------------------------------------------------------

    /// <summary>A component of a kit line: its rule in the kit, its product and how many of it each kit brings.</summary>
    internal sealed record Part(KitComponentRecord Rule, ProductRecord Product, ComponentLineRecord Line);

    /// <summary>
    /// A cart line priced at a branch office. A kit with the components the app chose is priced from them (their
    /// discounted prices and their own taxes); without them it has its default composition and its own price and tax.
    /// Available: the units the office has left for the line after the lines before it, within the customer limit.
    /// Markings: the line's markings priced (MarkingOperations), outside the product's prices and taxes.
    /// </summary>
    internal sealed record Priced(LineRecord Line, ProductRecord Product, List<Part> Parts, bool ByComponents, int Available)
    {
        public List<StoreCartMarkingCalculatedDTO> Markings { get; init; } = new();
        public decimal Marking => Markings.Sum(m => m.SubTotal);
        public decimal ListUnit => ByComponents ? Parts.Sum(p => p.Product.Price * p.Line.Quantity) : Product.Price;
        public decimal NewUnit => ByComponents ? Parts.Sum(p => p.Product.NewPrice() * p.Line.Quantity) : Product.NewPrice();
        public decimal List => ListUnit * Line.Quantity;
        public decimal Gross => NewUnit * Line.Quantity;
        public decimal Tax => ByComponents
            ? Parts.Sum(p => Math.Round(p.Product.NewPrice() * p.Line.Quantity * Line.Quantity * p.Product.TaxPercent / 100m, 0))
            : Math.Round(Gross * Product.TaxPercent / 100m, 0);
        public decimal Net => Gross + Tax;
    }

    private static Guid RecordId(ProductRecord kit, Guid partId) => StableId($"KitComponent:{kit.Id}:{partId}");

    /// <summary>Prices a line; <paramref name="used"/> holds the units of each product the lines before it took.</summary>
    private static Priced Quote(Store store, LineRecord line, ProductRecord product, Guid office, Dictionary<Guid, int> used)
    {
        var chosen = line.Components
            .Select(c => (Rule: product.Components.FirstOrDefault(r => r.ProductId == c.ProductId), Product: store.Product(c.ProductId), Line: c))
            .Where(c => c.Rule is not null && c.Product is not null).Select(c => new Part(c.Rule!, c.Product!, c.Line)).ToList();
        var byComponents = product.Type == Kit && chosen.Count > 0;
        var parts = byComponents ? chosen : product.Components
            .Select(r => (Rule: r, Product: store.Product(r.ProductId))).Where(c => c.Product is not null)
            .Select(c => new Part(c.Rule, c.Product!, new ComponentLineRecord
            {
                InternalId = StableId($"{line.InternalId}:{c.Rule.ProductId}"), ProductId = c.Rule.ProductId, Quantity = c.Rule.Quantity
            })).ToList();
        int Left(ProductRecord p) => p.SoldAt(office) ? Store.OwnStockAt(p, office) - used.GetValueOrDefault(p.Id) : 0;
        var available = Left(product);
        foreach (var part in parts.Where(p => p.Line.Quantity > 0))
            available = Math.Min(available, Left(part.Product) / part.Line.Quantity);
        if (product.CustomerLimit > 0) available = Math.Min(available, product.CustomerLimit - used.GetValueOrDefault(product.Id));
        return new Priced(line, product, parts, byComponents, Math.Max(available, 0));
    }

    private static void Take(Dictionary<Guid, int> used, Priced line)
    {
        used[line.Product.Id] = used.GetValueOrDefault(line.Product.Id) + line.Line.Quantity;
        foreach (var part in line.Parts)
            used[part.Product.Id] = used.GetValueOrDefault(part.Product.Id) + part.Line.Quantity * line.Line.Quantity;
    }

    /// <summary>The coupon for a cart of <paramref name="gross"/> (discounted prices before tax), or why it does not apply.</summary>
    private static (CouponRecord? Coupon, string? Problem) Coupon(Store store, string? code, decimal gross)
    {
        if (string.IsNullOrWhiteSpace(code)) return (null, null);
        var coupon = store.Data.Coupons.FirstOrDefault(c => c.Code.Equals(code.Trim(), StringComparison.OrdinalIgnoreCase));
        if (coupon is not { Active: true }) return (null, $"El cupón {code} no existe.");
        if (coupon.ValidUntil < DateTime.Today) return (null, $"El cupón {coupon.Code} venció el {coupon.ValidUntil:dd/MM/yyyy}.");
        if (gross < coupon.MinimumAmount) return (null, $"El cupón {coupon.Code} aplica a compras desde {Money(coupon.MinimumAmount)}.");
        return (coupon, null);
    }

    /// <summary>
    /// Cart totals: products at list price, their discounts, the subtotal at discounted prices (before tax), that
    /// subtotal with tax (SubtotalNetByProducts; the DTO has no tax member), the coupon, the markings and the total.
    /// </summary>
    private static OrderSubtotalsDTO Subtotals(List<Priced> lines, decimal coupon)
    {
        decimal list = lines.Sum(l => l.List), gross = lines.Sum(l => l.Gross), net = lines.Sum(l => l.Net), marking = lines.Sum(l => l.Marking);
        return new OrderSubtotalsDTO
        {
            SubtotalProductsDueToPrices = list, SubtotalProductsDueToPricesFormatted = Money(list),
            SubtotalProductDiscounts = list - gross, SubtotalProductDiscountsFormatted = Money(list - gross),
            SubtotalGrossByProducts = gross, SubtotalGrossByProductsFormatted = Money(gross), SubtotalNetByProducts = net,
            SubtotalCoupons = coupon, SubtotalCouponsFormatted = Money(coupon), DeliveryCostFormatted = Money(0),
            SubtotalSupplierDiscountsFormatted = Money(0), SubtotalMarkingValueByProducts = marking, SubtotalMarkingValueByProductsFormatted = Money(marking),
            SubtotalEarlyPaymentByProductFormatted = Money(0), UnitDiscountShoppingClubTotalFormatted = Money(0),
            TotalOrder = net - coupon + marking, TotalOrderFormatted = Money(net - coupon + marking)
        };
    }

    internal static decimal MinimumOrder(Store store) => decimal.Parse(store.Setting("MinimumOrderAmount", "0"), CultureInfo.InvariantCulture);

    internal static CustomerRecord? CallerCustomer(Call call) =>
        call.Store.FindSession(call.TokenId) is { } session ? call.Store.CustomerOf(session.UserId) : null;

    internal static AddressRecord? DefaultAddress(Store store, CustomerRecord customer) =>
        store.Data.Addresses.Where(a => a.CustomerId == customer.Id).OrderByDescending(a => a.IsDefault).FirstOrDefault();

    // ---- product information for a cart line -----------------------------------------------------

    private static Reply ProductInformation(Call call)
    {
        var store = call.Store;
        var request = call.Read<StoreCartProductInformationRequestDTO>();
        var office = store.BranchOfficeOf(Guid.Empty, request.CustomerAddressId);
        var p = store.Product(request.ProductBranchOfficeId);
        if (p is null)
            return new Reply(Failed<StoreCartProductInformationResponseDTO>("PRODUCT_NOT_FOUND", "El producto no existe."));
        if (!p.SoldAt(office))
            return new Reply(Failed<StoreCartProductInformationResponseDTO>("PRODUCT_NOT_AVAILABLE", $"{p.Name} no está disponible en tu sede."));
        var line = Quote(store, new LineRecord { InternalId = Guid.NewGuid(), ProductId = p.Id, Quantity = 1 }, p, office, new());
        var (category, department) = CatalogOperations.Place(store, p.CategoryId);
        var marks = MarkingOperations.Marks(store, p);
        return new Reply(new StoreCartProductInformationResponseDTO
        {
            Successful = true,
            Entity = new StoreCartProductInformationDTO
            {
                InternalId = line.Line.InternalId, ProductId = p.Id, ProductBranchOfficeId = p.Id, ProductType = p.Type,
                ProductTypeId = StableId("ProductType:" + p.Type), Name = p.Name, ReferenceCode = p.Sku, UnitMeasure = p.Unit,
                ImageName = p.Image, ImageBaseUrl = store.Setting("ImageBaseUrl"), ImageFullPath = CatalogOperations.ImageUrl(store, p.Image),
                IsMarking = marks.IsMarking, IsImage = marks.IsImage,
                Price = line.ListUnit, NewPrice = line.NewUnit, Discount = line.ListUnit - line.NewUnit, DiscountPercentage = p.DiscountPercent,
                MaxQuantity = line.Available, SoldOut = line.Available == 0, CustomerLimit = p.CustomerLimit,
                ProductCategory = category?.Name, ClassificationName = category?.Name, DepartmentName = department?.Name, ProductGroup = department?.Name,
                ManufacturerName = store.Manufacturer(p.ManufacturerId)?.Name,
                DynamicKit = p.Type == Kit ? KitOf(store, p, line, office) : null!
            }
        });
    }

    // ---- recalculating and keeping the cart -----------------------------------------------------

    /// <summary>
    /// Prices the cart the app sends at the branch office of its address: quantities are cut to what the office has
    /// (and to the customer limit), lines that cannot be sold are dropped and kit components are kept within the kit's
    /// rules; a change answers STORECART_ERROR_REQUIRES_MERGE with the notes (the app takes the cart and shows them), a
    /// coupon that does not apply COUPON_ERROR_REMOVE. A logged-in customer's cart is kept for the address (GetSaved), or
    /// under no address while the customer has none.
    /// </summary>
    internal static StoreCartCalculatedResponseDTO Recalculate(Store store, StoreCartDTO cart, CustomerRecord? customer)
    {
        var who = cart.CustomerInformation ?? new StoreCartCustomerInformationDTO();
        var address = who.CustomerAddressId != Guid.Empty ? store.Address(who.CustomerAddressId) : customer is null ? null : DefaultAddress(store, customer);
        if (customer is not null && address is not null && address.CustomerId != customer.Id)
            return Failed<StoreCartCalculatedResponseDTO>("ADDRESS_NOT_FOUND", "La dirección no pertenece al cliente.");
        var office = store.BranchOfficeOf(who.BranchOfficeId, address?.Id ?? Guid.Empty);

        var notes = new List<string>();
        var used = new Dictionary<Guid, int>();
        var kept = new List<Priced>();
        foreach (var item in (cart.ItemCollection ?? new()).Where(i => i.Quantity > 0))
        {
            var product = store.Product(item.ProductBranchOfficeId);
            if (product is null) { notes.Add("Retiramos del carrito un producto que ya no existe."); continue; }
            var line = new LineRecord
            {
                InternalId = item.InternalId == Guid.Empty ? Guid.NewGuid() : item.InternalId, ProductId = product.Id, Quantity = item.Quantity,
                Components = (item.Components ?? new()).Select(c => new ComponentLineRecord { InternalId = c.InternalId, ProductId = c.ProductBranchOfficeId, Quantity = c.Quantity }).ToList(),
                Markings = item.Markings ?? new()
            };
            if (product.Type == Kit && !KeepKitRules(store, product, line, notes)) continue;
            var priced = Quote(store, line, product, office, used);
            if (!product.SoldAt(office)) notes.Add($"{product.Name} no se vende en tu sede; lo retiramos del carrito.");
            else if (priced.Available == 0) notes.Add($"{product.Name} está agotado; lo retiramos del carrito.");
            else if (priced.Available < line.Quantity) notes.Add($"De {product.Name} puedes llevar hasta {priced.Available}; ajustamos la cantidad.");
            if (priced.Available == 0) continue;
            line.Quantity = Math.Min(line.Quantity, priced.Available);
            (line.UnitPrice, line.TaxPercent) = (priced.NewUnit, product.TaxPercent);
            Take(used, priced);
            kept.Add(priced with { Markings = MarkingOperations.PriceMarkings(store, product, line.Quantity, item.Markings, notes) });
        }

        var gross = kept.Sum(l => l.Gross);
        var (coupon, problem) = Coupon(store, cart.CouponInformation?.CouponDiscountCode, gross);
        var discount = coupon is null ? 0 : Math.Round(gross * coupon.DiscountPercent / 100m, 0);
        CartRecord? record = null;
        if (customer is not null && (address is not null || DefaultAddress(store, customer) is null))
        {
            var addressId = address?.Id ?? Guid.Empty; // a customer without any address keeps one cart, under no address
            record = store.Data.Carts.FirstOrDefault(c => c.CustomerId == customer.Id && c.AddressId == addressId);
            if (record is null) store.Data.Carts.Add(record = new CartRecord { Id = Guid.NewGuid(), CustomerId = customer.Id, AddressId = addressId });
            record.ClientCartId = cart.ClientCartId ?? record.ClientCartId;
            record.CouponCode = coupon?.Code;
            record.Items = kept.Select(l => l.Line).ToList();
        }

        var minimum = MinimumOrder(store);
        var result = new StoreCartCalculatedDTO
        {
            Id = record?.Id ?? cart.OrderId, ClientCartId = cart.ClientCartId, MinimumOrderAmount = minimum, MinimumOrderAmountFormatted = Money(minimum),
            PositiveBalanceAmountFormatted = Money(0), SubTotals = Subtotals(kept, discount),
            StoreItemCartCollection = kept.Select(CalculatedItem).ToList(),
            UIMessageUserCollection = notes.Select(n => new StoreCartUiUserMessageDTO
            {
                Id = StableId("Note:" + n), UimessageKey = "STORECART_CHANGED", StoreCartViewMessage = n, CheckOutViewMessage = n,
                UIMessageStyle = UIMessageStyleEnum.WARNING, Style = nameof(UIMessageStyleEnum.WARNING), IsVisible = true
            }).ToList(),
            DistributorInformation = new StoreCartCalculatedDistributorInformationDTO
            {
                DistributorReferenceCode = Distributor, Title = "TalvoDex", AllowCoupon = true, AllowBonusGift = true, AllowDispatchScheduler = true,
                DeliveryMessage = "Te entregamos en la franja que elijas."
            }
        };
        var (code, message) = problem is not null ? (nameof(StoreCartErrorCode.COUPON_ERROR_REMOVE), problem)
            : notes.Count > 0 ? (nameof(StoreCartErrorCode.STORECART_ERROR_REQUIRES_MERGE), string.Join("\n", notes)) : (null, null);
        return new StoreCartCalculatedResponseDTO { Successful = code is null, ErrorCode = code, Message = message, UserMessage = message, Entity = result };
    }

    private static StoreCartDTO Sent(Call call) => call.Read<StoreCartCalculatedRequestDTO>().Entity ?? new StoreCartDTO();

    /// <summary>
    /// Keeps a kit line's chosen components within the kit: products that are not in it go, quantities go within
    /// minimum and maximum; a line without a required component or without any unit is dropped (false).
    /// </summary>
    private static bool KeepKitRules(Store store, ProductRecord kit, LineRecord line, List<string> notes)
    {
        if (line.Components.Count == 0) return true;
        if (line.Components.RemoveAll(c => kit.Components.All(r => r.ProductId != c.ProductId)) > 0)
            notes.Add($"Retiramos de {kit.Name} productos que no hacen parte del kit.");
        foreach (var rule in kit.Components)
        {
            var chosen = line.Components.FirstOrDefault(c => c.ProductId == rule.ProductId);
            var name = store.Product(rule.ProductId)?.Name;
            if (chosen is null && rule.MinQuantity > 0)
            {
                notes.Add($"{kit.Name} debe llevar {name}; lo retiramos del carrito.");
                return false;
            }
            if (chosen is null || chosen.Quantity >= rule.MinQuantity && chosen.Quantity <= rule.MaxQuantity) continue;
            chosen.Quantity = Math.Clamp(chosen.Quantity, rule.MinQuantity, rule.MaxQuantity);
            notes.Add($"En {kit.Name} {name} va de {rule.MinQuantity} a {rule.MaxQuantity}; ajustamos la cantidad.");
        }
        if (line.Components.Sum(c => c.Quantity) > 0) return true;
        notes.Add($"{kit.Name} no tiene productos; lo retiramos del carrito.");
        return false;
    }

    private static StoreItemCartCalculatedDTO CalculatedItem(Priced l) => new()
    {
        InternalId = l.Line.InternalId, ProductBranchOfficeId = l.Product.Id, Quantity = l.Line.Quantity, MaxQuantity = l.Available,
        CustomerLimit = l.Product.CustomerLimit, Price = l.ListUnit, NewPrice = l.NewUnit, SubTotalGross = l.Gross, SubTotalNet = l.Net,
        PriceFormatted = Money(l.ListUnit), NewPriceFormatted = Money(l.NewUnit), TotalItemFormatted = Money(l.Net), MarkingsInformation = l.Markings,
        Components = !l.ByComponents ? new() : l.Parts.Select(p =>
        {
            var gross = p.Product.NewPrice() * p.Line.Quantity * l.Line.Quantity;
            var net = gross + Math.Round(gross * p.Product.TaxPercent / 100m, 0);
            return new StoreItemCartCalculatedBaseDTO
            {
                InternalId = p.Line.InternalId, ProductBranchOfficeId = p.Product.Id, Quantity = p.Line.Quantity, MaxQuantity = p.Rule.MaxQuantity,
                RecordId = RecordId(l.Product, p.Product.Id), Price = p.Product.NewPrice(), NewPrice = p.Product.NewPrice(),
                SubTotalGross = gross, SubTotalNet = net, PriceFormatted = Money(p.Product.NewPrice()), NewPriceFormatted = Money(p.Product.NewPrice()),
                TotalItemFormatted = Money(net)
            };
        }).ToList()
    };

    /// <summary>
    /// The saved cart priced again at its address's office (for StoreCart.GetSaved): a line the office cannot sell is
    /// marked SoldOut and left out of the totals, another is cut to what is available, with its markings priced in the
    /// totals as a recalculation prices them; the record itself is not changed
    /// (only its lines get an InternalId once).
    /// </summary>
    internal static UIStoreCartDTO Saved(Store store, CartRecord cart)
    {
        var office = store.BranchOfficeOf(Guid.Empty, cart.AddressId);
        var used = new Dictionary<Guid, int>();
        var counted = new List<Priced>();
        var result = new UIStoreCartDTO { Id = cart.Id, ClientCartId = cart.ClientCartId };
        foreach (var line in cart.Items)
        {
            if (store.Product(line.ProductId) is not { } product) continue;
            if (line.InternalId == Guid.Empty) line.InternalId = Guid.NewGuid();
            var priced = Quote(store, line, product, office, used);
            var soldOut = priced.Available == 0;
            if (!soldOut && priced.Available < line.Quantity)
                priced = priced with { Line = new LineRecord { InternalId = line.InternalId, ProductId = line.ProductId, Quantity = priced.Available, Components = line.Components } };
            priced = priced with { Markings = MarkingOperations.PriceMarkings(store, product, priced.Line.Quantity, line.Markings, new()) };
            if (!soldOut) { Take(used, priced); counted.Add(priced); }
            result.StoreItemCartCollection.Add(SavedItem(store, priced, soldOut, office));
        }
        var gross = counted.Sum(l => l.Gross);
        var coupon = Coupon(store, cart.CouponCode, gross).Coupon;
        var minimum = MinimumOrder(store);
        result.MinimumOrderAmount = minimum;
        result.MinimumOrderAmountFormatted = Money(minimum);
        result.PositiveBalanceAmountFormatted = Money(0);
        result.UnAvailableProducts = string.Join(", ", result.StoreItemCartCollection.Where(i => i.SoldOut).Select(i => i.Name));
        result.SubTotals = Subtotals(counted, coupon is null ? 0 : Math.Round(gross * coupon.DiscountPercent / 100m, 0));
        return result;
    }

    private static UIStoreCartItemDTO SavedItem(Store store, Priced l, bool soldOut, Guid office)
    {
        var p = l.Product;
        var (category, department) = CatalogOperations.Place(store, p.CategoryId);
        var kit = p.Type == Kit ? KitOf(store, p, l, office) : null;
        var marks = MarkingOperations.Marks(store, p);
        return new UIStoreCartItemDTO
        {
            InternalId = l.Line.InternalId, ProductId = p.Id, ProductBranchOfficeId = p.Id, ProductType = p.Type, ProductTypeId = StableId("ProductType:" + p.Type),
            Name = p.Name, ReferenceCode = p.Sku, UnitMeasure = p.Unit, ManufacturerName = store.Manufacturer(p.ManufacturerId)?.Name,
            ProductCategory = category?.Name, ClassificationName = category?.Name, DepartmentName = department?.Name, ProductGroup = department?.Name,
            ImageName = p.Image, ImageBaseUrl = store.Setting("ImageBaseUrl"), FullImagePath = CatalogOperations.ImageUrl(store, p.Image),
            IsMarking = marks.IsMarking, IsImage = marks.IsImage,
            Price = l.ListUnit, NewPrice = l.NewUnit, Discount = l.ListUnit - l.NewUnit, DiscountPercentage = p.DiscountPercent,
            Quantity = l.Line.Quantity, MaxQuantity = l.Available, CustomerLimit = p.CustomerLimit, SoldOut = soldOut,
            SubTotalGross = l.Gross, SubTotalNet = l.Net, PriceFormatted = Money(l.ListUnit), NewPriceFormatted = Money(l.NewUnit),
            SubTotalGrossFormatted = Money(l.Gross), SubTotalNetFormatted = Money(l.Net), TotalItemFormatted = Money(l.Net), MarkingsInformation = l.Markings,
            DynamicKit = kit is null ? null! : new UIStoreCartDynamicKitDTO
            {
                FixedQuantity = kit.FixedQuantity, OptionalQuantity = kit.OptionalQuantity, Observations = kit.Observations,
                DynamicKitComponents = kit.DynamicKitComponents.Select(c => new UIStoreCartDynamicKitComponentDTO
                {
                    InternalId = c.InternalId, ProductBranchOfficeId = c.ProductBranchOfficeId, Name = c.Name, ReferenceCode = c.ReferenceCode,
                    UnitMeasure = c.UnitMeasure, ImageFullPath = c.ImageFullPath, Price = c.Price, PriceFormatted = c.PriceFormatted,
                    Quantity = l.Parts.First(part => part.Product.Id == c.ProductBranchOfficeId).Line.Quantity, MinQuantity = c.MinQuantity,
                    MaxQuantity = c.MaxQuantity, Balance = c.Balance, ComponentType = c.ComponentType, IsFixed = c.IsFixed, IsOptional = c.IsOptional,
                    RecordId = c.RecordId
                }).ToList()
            }
        };
    }

    // ---- dynamic kits ----------------------------------------------------------------------------

    /// <summary>"Arroz blanco 500 g de 1 a 4, …": the kit's rules as the app shows them (Observations).</summary>
    private static string Rules(Store store, ProductRecord kit) => "Arma tu kit: " + string.Join(", ", kit.Components
        .Select(r => $"{store.Product(r.ProductId)?.Name} {(r.MinQuantity == 0 ? $"hasta {r.MaxQuantity}" : $"de {r.MinQuantity} a {r.MaxQuantity}")}")) + ".";

    private static StoreCartDynamicKitComponentInformationDTO ComponentInformation(Store store, ProductRecord kit, Part part, Guid office)
    {
        var (p, rule) = (part.Product, part.Rule);
        var balance = p.SoldAt(office) ? store.StockAt(p, office) : 0;
        return new StoreCartDynamicKitComponentInformationDTO
        {
            InternalId = part.Line.InternalId, ProductBranchOfficeId = p.Id, RecordId = RecordId(kit, p.Id), ProductType = p.Type, Name = p.Name,
            ReferenceCode = p.Sku, UnitMeasure = p.Unit, ImageFullPath = CatalogOperations.ImageUrl(store, p.Image),
            Price = p.NewPrice(), NewPrice = p.NewPrice(), PriceFormatted = Money(p.NewPrice()), NewPriceFormatted = Money(p.NewPrice()),
            Quantity = part.Line.Quantity, MinQuantity = rule.MinQuantity, MaxQuantity = rule.MaxQuantity,
            IsFixed = rule.MinQuantity == rule.MaxQuantity, IsOptional = rule.MinQuantity == 0, Balance = balance, BalanceFormatted = $"{balance} disponibles"
        };
    }

    /// <summary>The kit of a line as StoreCartDynamicKitDTO: FixedQuantity = units it must bring, OptionalQuantity = units the customer may add.</summary>
    private static StoreCartDynamicKitDTO KitOf(Store store, ProductRecord kit, Priced line, Guid office) => new()
    {
        FixedQuantity = kit.Components.Sum(r => r.MinQuantity), OptionalQuantity = kit.Components.Sum(r => r.MaxQuantity - r.MinQuantity),
        MaxQuantity = line.Available, Observations = Rules(store, kit),
        DynamicKitComponents = line.Parts.Select(part => ComponentInformation(store, kit, part, office)).Select(c => new StoreCartDynamicKitComponentDTO
        {
            InternalId = c.InternalId, ProductBranchOfficeId = c.ProductBranchOfficeId, RecordId = c.RecordId, ComponentType = c.ProductType, Name = c.Name,
            ReferenceCode = c.ReferenceCode, UnitMeasure = c.UnitMeasure, ImageFullPath = c.ImageFullPath, Price = c.Price, PriceFormatted = c.PriceFormatted,
            MinQuantity = c.MinQuantity, MaxQuantity = c.MaxQuantity, IsFixed = c.IsFixed, IsOptional = c.IsOptional, Balance = c.Balance,
            BalanceFormatted = c.BalanceFormatted
        }).ToList()
    };

    /// <summary>
    /// The kit's components with their minimum, maximum and quantity (the kit's default, or what DynamicKit chose when
    /// the app edits a kit line) at the office of the address, priced from the components.
    /// </summary>
    private static Reply KitInformation(Call call)
    {
        var store = call.Store;
        var request = call.Read<StoreCartDynamicKitInformationRequestDTO>();
        var office = store.BranchOfficeOf(Guid.Empty, request.CustomerAddressId);
        var kit = store.Product(request.ProductBranchOfficeId);
        Reply Fail(string code, string message) => new(Failed<StoreCartDynamicKitInformationResponseDTO>(code, message));
        if (kit is null) return Fail("PRODUCT_NOT_FOUND", "El producto no existe.");
        if (kit.Type != Kit || kit.Components.Count == 0) return Fail("DYNAMIC_KIT_NOT_FOUND", $"{kit.Name} no es un kit.");
        if (!kit.SoldAt(office)) return Fail("PRODUCT_NOT_AVAILABLE", $"{kit.Name} no está disponible en tu sede.");

        var edit = request.DynamicKit;
        var line = new LineRecord
        {
            InternalId = edit is { InternalId: var id } && id != Guid.Empty ? id : Guid.NewGuid(), ProductId = kit.Id, Quantity = 1,
            Components = kit.Components.Select(rule => edit?.Components?.FirstOrDefault(c => c.ProductBranchOfficeId == rule.ProductId) is { } c
                ? new ComponentLineRecord { InternalId = c.InternalId == Guid.Empty ? Guid.NewGuid() : c.InternalId, ProductId = rule.ProductId, Quantity = c.Quantity }
                : new ComponentLineRecord { InternalId = Guid.NewGuid(), ProductId = rule.ProductId, Quantity = edit is null ? rule.Quantity : 0 }).ToList()
        };
        store.KitBranchOffices[line.InternalId] = office;
        var priced = Quote(store, line, kit, office, new());
        var (category, department) = CatalogOperations.Place(store, kit.CategoryId);
        var dynamicKit = KitOf(store, kit, priced, office);
        var marks = MarkingOperations.Marks(store, kit);
        return new Reply(new StoreCartDynamicKitInformationResponseDTO
        {
            Successful = true,
            Entity = new StoreCartDynamicKitInformationDTO
            {
                InternalId = line.InternalId, ProductId = kit.Id, ProductBranchOfficeId = kit.Id, ProductType = kit.Type, ProductTypeId = StableId("ProductType:" + kit.Type),
                Name = kit.Name, ReferenceCode = kit.Sku, UnitMeasure = kit.Unit, Quantity = 1, ImageName = kit.Image, ImageBaseUrl = store.Setting("ImageBaseUrl"),
                ImageFullPath = CatalogOperations.ImageUrl(store, kit.Image), IsMarking = marks.IsMarking, IsImage = marks.IsImage, Price = priced.ListUnit, NewPrice = priced.NewUnit,
                PriceFormatted = Money(priced.ListUnit), NewPriceFormatted = Money(priced.NewUnit), Discount = priced.ListUnit - priced.NewUnit,
                DiscountPercentage = kit.DiscountPercent, MaxQuantity = priced.Available, SoldOut = priced.Available == 0, CustomerLimit = kit.CustomerLimit,
                ClassificationName = category?.Name, ProductCategory = category?.Name, DepartmentName = department?.Name, ProductGroup = department?.Name,
                ManufacturerName = store.Manufacturer(kit.ManufacturerId)?.Name, FixedQuantity = dynamicKit.FixedQuantity,
                OptionalQuantity = dynamicKit.OptionalQuantity, Observations = dynamicKit.Observations, DynamicKit = dynamicKit,
                RegularComponents = priced.Parts.Select(part => ComponentInformation(store, kit, part, office)).ToList(),
                GiftComponents = new()
            }
        });
    }

    /// <summary>
    /// Checks each kit composition against the kit's rules (only its products, each between its minimum and maximum,
    /// at least one unit, stock at the office the kit was shown for); valid kits come back with the MaxQuantity of kits
    /// the office can sell with that composition, invalid ones answer DYNAMIC_KIT_INVALID with the reasons ('|' between them).
    /// </summary>
    private static Reply ValidateKits(Call call)
    {
        var store = call.Store;
        var request = call.Read<DynamicKitValidationRequestDTO>();
        var customer = CallerCustomer(call);
        var fallback = store.BranchOfficeOf(Guid.Empty, customer is null ? Guid.Empty : DefaultAddress(store, customer)?.Id ?? Guid.Empty);
        var errors = new List<string>();
        var valid = new List<StoreItemCartDTO>();
        foreach (var sent in request.DynamicKitCollection ?? new())
        {
            var kit = store.Product(sent.ProductBranchOfficeId);
            if (kit is not { Type: Kit })
            {
                errors.Add("El producto no es un kit.");
                continue;
            }
            var office = store.KitBranchOffices.TryGetValue(sent.InternalId, out var shown) ? shown : fallback;
            var chosen = sent.Components ?? new();
            var before = errors.Count;
            if (!kit.SoldAt(office)) errors.Add($"{kit.Name} no está disponible en tu sede.");
            foreach (var stranger in chosen.Where(c => kit.Components.All(r => r.ProductId != c.ProductBranchOfficeId)))
                errors.Add($"{store.Product(stranger.ProductBranchOfficeId)?.Name ?? "Un producto"} no hace parte de {kit.Name}.");
            foreach (var rule in kit.Components)
            {
                var quantity = chosen.Where(c => c.ProductBranchOfficeId == rule.ProductId).Sum(c => c.Quantity);
                var part = store.Product(rule.ProductId);
                if (quantity < rule.MinQuantity) errors.Add($"Elige al menos {rule.MinQuantity} de {part?.Name}.");
                else if (quantity > rule.MaxQuantity) errors.Add($"Puedes elegir hasta {rule.MaxQuantity} de {part?.Name}.");
                else if (quantity > 0 && part is not null && (part.SoldAt(office) ? store.StockAt(part, office) : 0) < quantity)
                    errors.Add($"No hay {quantity} de {part.Name} para el kit.");
            }
            if (chosen.Sum(c => Math.Max(c.Quantity, 0)) == 0) errors.Add($"Elige los productos de {kit.Name}.");
            if (errors.Count > before) continue;

            var line = new LineRecord
            {
                InternalId = sent.InternalId, ProductId = kit.Id, Quantity = 1,
                Components = chosen.Select(c => new ComponentLineRecord { InternalId = c.InternalId, ProductId = c.ProductBranchOfficeId, Quantity = c.Quantity }).ToList()
            };
            var priced = Quote(store, line, kit, office, new());
            if (priced.Available == 0)
            {
                errors.Add($"{kit.Name} está agotado con esa selección.");
                continue;
            }
            valid.Add(new StoreItemCartDTO
            {
                InternalId = sent.InternalId, ProductBranchOfficeId = kit.Id, Quantity = Math.Max(sent.Quantity, 1), MaxQuantity = priced.Available,
                CustomerLimit = kit.CustomerLimit,
                Components = chosen.Select(c => new StoreItemCartBaseDTO
                {
                    InternalId = c.InternalId, ProductBranchOfficeId = c.ProductBranchOfficeId, Quantity = c.Quantity, RecordId = RecordId(kit, c.ProductBranchOfficeId),
                    MaxQuantity = kit.Components.First(r => r.ProductId == c.ProductBranchOfficeId).MaxQuantity
                }).ToList()
            });
        }
        if (errors.Count > 0)
            return new Reply(Failed<DynamicKitValidationResponseDTO>("DYNAMIC_KIT_INVALID", string.Join("|", errors)));
        return new Reply(new DynamicKitValidationResponseDTO { Successful = true, Entity = new DynamicKitValidationDTO { DynamicKitCollection = valid } });
    }

    // ---- gift bonus and buying -------------------------------------------------------------------

    /// <summary>What is left of the customer's gift bonuses that have not expired; only the customer's own identification.</summary>
    private static BonusGiftResponseDTO GiftBonus(Call call, CustomerRecord customer)
    {
        var asked = call.Read<BonusGiftRequestDTO>().CustomerIdentification?.Trim();
        if (!string.IsNullOrEmpty(asked) && asked != customer.DocumentNumber)
            return Failed<BonusGiftResponseDTO>("BONUS_GIFT_NOT_ALLOWED", "Solo puedes consultar tus propios bonos de regalo.");
        var available = call.Store.Data.GiftBonuses.Where(b => b.CustomerId == customer.Id && b.ValidUntil >= DateTime.Today).Sum(b => b.Balance);
        return new BonusGiftResponseDTO { Successful = true, AvailableValue = available, AvailableValueFormatted = Money(available), Entity = new BonusGiftDTO() };
    }

    /// <summary>A customer may buy unless the customer record is Blocked or has an invoice past its due date with a balance.</summary>
    private static CustomerInvoicePaymentHeaderResponseDTO EnableBuy(Store store, CustomerRecord customer)
    {
        var overdue = store.Data.Invoices.Where(i => i.CustomerId == customer.Id && i.Balance > 0 && i.DueDate.Date < DateTime.Today).ToList();
        var message = customer.Blocked ? "Tu cuenta está bloqueada; comunícate con tu asesor."
            : overdue.Count > 0 ? $"Tienes facturas vencidas por {Money(overdue.Sum(i => i.Balance))} ({string.Join(", ", overdue.Select(i => i.Number))}); págalas para seguir comprando."
            : "Puedes comprar.";
        return new CustomerInvoicePaymentHeaderResponseDTO
        {
            Successful = true, EnableBuyCustomerBlocked = !customer.Blocked && overdue.Count == 0, PendingPayment = overdue.Count > 0,
            Message = message, UserMessage = message
        };
    }
}
