// TalvoDex backend stand-in for this project (not the real TalvoDex backend): the customer's orders ("My orders"
// cards with the options each offers, an order's lines and its tracking steps), rating a delivered order once, and the
// orders placed outside the app by a sales advisor (ExternalOrders), in the app's own TalvoDex.Core.DTO types.
using System.Globalization;
using System.Reflection;
using TalvoDex.Core.DTO;
using TalvoDex.Core.DTO.Entity;
using TalvoDex.Core.Shared.Attributes;
using TalvoDex.Core.Shared.Enums;
using static TalvoDexServer.StartOperations;
using Ops = TalvoDex.Core.Shared.OperationNames;

namespace TalvoDexServer;

public static class OrderOperations
{
    private static readonly CultureInfo Colombia = CultureInfo.GetCultureInfo("es-CO");
    private const string Distributor = "TalvoDex";

    /// <summary>The steps of a delivery and how long after the order each one comes; the tracking shows those up to the order's status.</summary>
    private static readonly OrderStatus[] Flow = [OrderStatus.OrderReceive, OrderStatus.OrderPreparement, OrderStatus.InvoicedOrder, OrderStatus.OrderOnWay, OrderStatus.OrderDelivered];
    private static readonly int[] HoursAfter = [0, 3, 20, 26, 30];

    public static void Register(IDictionary<string, Func<Call, Reply>> handlers)
    {
        handlers[Ops.StoreAccountOrder.GetAllLastOrderSummary] = call => ForCustomer(call, (_, _, customer) => Summaries(call, customer));
        handlers[Ops.StoreAccountOrder.GetAllOrderDetailSummary] = call => ForCustomer(call, (_, _, customer) => Details(call, customer));
        handlers[Ops.StoreAccountOrder.GetAllOrderTrackingSummary] = call => ForCustomer(call, (_, _, customer) => Tracking(call, customer));
        handlers[Ops.Rating.Save] = call => ForCustomer(call, (_, _, customer) => Rate(call, customer));
        handlers[Ops.OrderManager.GetAllExternalOrder] = call => ForCustomer(call, (_, _, customer) => ExternalOrders(call, customer));
    }

    // ---- statuses and options -------------------------------------------------------------------

    private static OrderStatus StatusOf(string status) => Enum.TryParse<OrderStatus>(status, out var known) ? known : OrderStatus.Created;

    /// <summary>The status's OrderStatusInfo (found by value, as Unpaid is another name of OrderWithoutPayment).</summary>
    private static OrderStatusInfoAttribute? Info(OrderStatus status) => typeof(OrderStatus).GetFields(BindingFlags.Public | BindingFlags.Static)
        .Where(f => (OrderStatus)f.GetValue(null)! == status).Select(f => f.GetCustomAttribute<OrderStatusInfoAttribute>()).FirstOrDefault(a => a is not null);

    private static string Describe(OrderStatus status) => Info(status)?.DescritionES ?? status.ToString();
    private static bool Delivered(OrderStatus status) => status is OrderStatus.OrderDelivered or OrderStatus.OrderPartiallyDelivered;

    /// <summary>
    /// The options of an order's card, in this order: detail, tracking (not for a cancelled order), rating the
    /// transporter of an external order (delivered and not rated yet) and calling the seller (when it has one). Module is
    /// the request's ShowIn and the option; ActionCommand is what MyOrdersOptionsViewModel runs.
    /// </summary>
    private static List<AvailableCommandByUIModuleSummaryDTO> Options(string showIn, OrderStatus status, bool rateable, string? sellerMobile, string rateText)
    {
        var options = new List<(string Command, string Text)> { ("OrderDetail", "Ver detalle") };
        if (status != OrderStatus.OrderCanceled) options.Add(("OrderTracking", "Seguimiento del pedido"));
        if (Delivered(status) && rateable) options.Add(("Rating", rateText));
        if (!string.IsNullOrEmpty(sellerMobile)) options.Add(("CallSeller", "Llamar al asesor"));
        return options.Select((o, i) => new AvailableCommandByUIModuleSummaryDTO
        {
            Module = $"{showIn}_{o.Command}", Secuence = i + 1, TextMessage = o.Text, ActionCommand = o.Command
        }).ToList();
    }

    /// <summary>An order's steps up to its status: received, in preparation, invoiced, on its way, delivered; a status off that path comes after the reception.</summary>
    private static List<(OrderStatus Status, DateTime Date)> Steps(OrderStatus status, DateTime placed)
    {
        var reached = Array.IndexOf(Flow, status);
        if (reached >= 0) return Flow.Take(reached + 1).Select((s, i) => (s, placed.AddHours(HoursAfter[i]))).ToList();
        return status == OrderStatus.Created ? [(Flow[0], placed)] : [(Flow[0], placed), (status, placed.AddHours(HoursAfter[1]))];
    }

    private static string StepText(OrderStatus step, string? transporter = null) => step switch
    {
        OrderStatus.OrderReceive => "Recibimos tu pedido.",
        OrderStatus.OrderPreparement => "Estamos alistando tus productos.",
        OrderStatus.InvoicedOrder => "Facturamos tu pedido.",
        OrderStatus.OrderOnWay => string.IsNullOrEmpty(transporter) ? "Tu pedido va en camino." : $"Tu pedido va en camino con {transporter}.",
        OrderStatus.OrderDelivered => "Entregamos tu pedido.",
        _ => Describe(step) + "."
    };

    private static string When(DateTime date) => date.ToString("dd/MM/yyyy h:mm tt", Colombia);

    // ---- the app's orders -----------------------------------------------------------------------

    /// <summary>
    /// The caller's orders, newest first, as "My orders" cards: those the order history shows (OrderStatusInfo's
    /// IsAvailableInOrderHistory; a just-created order too, as the stand-in does not move it on), with their options.
    /// The request (OrderSummaryCardRequestDTO) carries no date range.
    /// </summary>
    private static OrderSummaryCardCollectionResponseDTO Summaries(Call call, CustomerRecord customer)
    {
        var store = call.Store;
        var showIn = call.Read<OrderSummaryCardRequestDTO>().ShowIn ?? "UIModules_MyOrders";
        return new OrderSummaryCardCollectionResponseDTO
        {
            Successful = true,
            EntityCollection = store.Data.Orders.Where(o => o.CustomerId == customer.Id).Select(o => (Order: o, Status: StatusOf(o.Status)))
                .Where(o => o.Status == OrderStatus.Created || Info(o.Status)?.IsAvailableInOrderHistory != false)
                .OrderByDescending(o => o.Order.Date).Select(o => Card(store, o.Order, o.Status, showIn)).ToList()
        };
    }

    /// <summary>One card: amounts as placed (no delivery cost; discount = list price minus the price paid, plus the coupon), its invoice and card if any.</summary>
    private static OrderSummaryCardDTO Card(Store store, OrderRecord order, OrderStatus status, string showIn)
    {
        var address = store.Address(order.AddressId);
        var office = store.Data.BranchOffices.FirstOrDefault(b => b.Id == store.BranchOfficeOf(Guid.Empty, order.AddressId));
        var discount = order.CouponDiscount + order.Items.Sum(l => store.Product(l.ProductId) is { Type: "P" } p ? Math.Max(p.Price - l.UnitPrice, 0) * l.Quantity : 0);
        var invoice = store.Data.Invoices.FirstOrDefault(i => i.OrderId == order.Id);
        return new OrderSummaryCardDTO
        {
            Id = order.Id, Code = CheckoutOperations.Code(order.Number), BranchOfficeName = office?.Name, DistributorName = Distributor,
            CustomerAddress = address is null ? null : $"{address.Name}: {address.Street}", DateFormatted = order.Date.ToString("dd/MM/yyyy", Colombia),
            OrderStatusDescription = Describe(status),
            PaymentMethodDescription = store.Data.PaymentMethods.FirstOrDefault(m => m.Code == order.PaymentMethod)?.Name ?? order.PaymentMethod,
            CreditCardInfoLabelVisible = order.CardNumber is not null, CreditCardType = order.CardType, CreditCardNumber = order.CardNumber,
            DeliveryPriceFormatted = Money(0), InvoiceValueFormatted = invoice is null ? null : Money(invoice.Amount), TotalDiscountFormatted = Money(discount),
            TotalOrderFormatted = Money(order.Total), TotalOrderWithoutDeliveryCostFormatted = Money(order.Total),
            AvailableCommandByUIModules = Options(showIn, status, false, null, "")
        };
    }

    /// <summary>The lines of one of the caller's orders (OrderId): list and paid price, total, and a kit's components (chosen, else its default ones).</summary>
    private static OrderDetailSummaryCardCollectionResponseDTO Details(Call call, CustomerRecord customer)
    {
        var store = call.Store;
        var id = call.Read<OrderDetailSummaryCardRequestDTO>().OrderId;
        if (store.Data.Orders.FirstOrDefault(o => o.Id == id && o.CustomerId == customer.Id) is not { } order)
            return Failed<OrderDetailSummaryCardCollectionResponseDTO>("ORDER_NOT_FOUND", "No encontramos ese pedido.");
        return new OrderDetailSummaryCardCollectionResponseDTO
        {
            Successful = true,
            EntityCollection = order.Items.Select(l => (Line: l, Product: store.Product(l.ProductId))).Where(l => l.Product is not null).Select(l =>
            {
                var product = l.Product!;
                var parts = l.Line.Components.Count > 0 ? l.Line.Components.Select(c => (c.ProductId, c.Quantity))
                    : product.Components.Select(c => (c.ProductId, c.Quantity));
                var components = parts.Select(c => (Product: store.Product(c.ProductId), Units: c.Quantity * l.Line.Quantity)).Where(c => c.Product is not null)
                    .Select(c => new OrderDetailComponentSummaryCardDTO
                    {
                        ProductName = c.Product!.Name, DistributorName = Distributor, Quantity = c.Units, Price = c.Product.NewPrice(),
                        PriceFormatted = Money(c.Product.NewPrice()), TotalFormatted = Money(c.Product.NewPrice() * c.Units)
                    }).ToList();
                var listPrice = product.Type == "P" ? Math.Max(product.Price, l.Line.UnitPrice) : l.Line.UnitPrice;
                return new OrderDetailSummaryCardDTO
                {
                    ProductName = product.Name, DistributorName = Distributor, Quantity = l.Line.Quantity, Price = listPrice, PriceFormatted = Money(listPrice),
                    NewPrice = l.Line.UnitPrice, NewPriceFormatted = Money(l.Line.UnitPrice), TotalFormatted = Money(l.Line.UnitPrice * l.Line.Quantity),
                    HasComponents = components.Count > 0, Components = components
                };
            }).ToList()
        };
    }

    /// <summary>The tracking steps of one of the caller's orders (OrderId), from its status and date.</summary>
    private static OrderTrackingSummaryCardCollectionResponseDTO Tracking(Call call, CustomerRecord customer)
    {
        var id = call.Read<OrderTrackingSummaryCardRequestDTO>().OrderId;
        if (call.Store.Data.Orders.FirstOrDefault(o => o.Id == id && o.CustomerId == customer.Id) is not { } order)
            return Failed<OrderTrackingSummaryCardCollectionResponseDTO>("ORDER_NOT_FOUND", "No encontramos ese pedido.");
        return new OrderTrackingSummaryCardCollectionResponseDTO
        {
            Successful = true,
            EntityCollection = Steps(StatusOf(order.Status), order.Date).Select(s => new OrderTrackingSummaryCardDTO
            {
                Title = Describe(s.Status), Description = StepText(s.Status), Date = s.Date, DateFormatted = When(s.Date)
            }).ToList()
        };
    }

    // ---- rating ---------------------------------------------------------------------------------

    /// <summary>
    /// Keeps the caller's rating (1 to 5 with a comment) of one of its delivered orders or external orders, found by
    /// EntityId or by the number the card shows (EntityReferenceCode: the code, e.g. 801, or the whole number). An order
    /// is rated once: again → ORDER_ALREADY_RATED.
    /// </summary>
    private static RatingSaveResponseDTO Rate(Call call, CustomerRecord customer)
    {
        var store = call.Store;
        var rating = call.Read<RatingSaveRequestDTO>().Entity ?? new RatingSaveDTO();
        var reference = rating.EntityReferenceCode?.Trim() ?? "";
        bool Matches(string number) => number.Equals(reference, StringComparison.OrdinalIgnoreCase) || long.TryParse(reference, out var code) && code == CheckoutOperations.Code(number);
        if (rating.CustomerId != Guid.Empty && rating.CustomerId != customer.Id)
            return Failed<RatingSaveResponseDTO>("RATING_NOT_ALLOWED", "Solo puedes calificar tus propios pedidos.");
        if (Enum.TryParse<RatingEntityTypeEnum>(rating.EntityType, true, out var kind) && kind == RatingEntityTypeEnum.Seller)
            return DocumentOperations.RateSeller(store, customer, rating); // the sales advisor's rating (SalesAdvisorViewModel)
        if (!Enum.TryParse<RatingEntityTypeEnum>(rating.EntityType, true, out var type) || type != RatingEntityTypeEnum.Order)
            return Failed<RatingSaveResponseDTO>("RATING_ENTITY_NOT_SUPPORTED", "Aquí solo se califican pedidos.");
        if (rating.Score is < 1 or > 5 || string.IsNullOrWhiteSpace(rating.Comment))
            return Failed<RatingSaveResponseDTO>("RATING_INVALID", "Califica de 1 a 5 estrellas y cuéntanos cómo te fue.");

        var order = store.Data.Orders.FirstOrDefault(o => o.CustomerId == customer.Id && (o.Id == rating.EntityId || Matches(o.Number)));
        var external = order is null ? store.Data.ExternalOrders.FirstOrDefault(o => o.CustomerId == customer.Id && Matches(o.Number)) : null;
        if (order is null && external is null) return Failed<RatingSaveResponseDTO>("ORDER_NOT_FOUND", "No encontramos ese pedido.");
        var number = order?.Number ?? external!.Number;
        if (!Delivered(StatusOf(order?.Status ?? external!.Status)))
            return Failed<RatingSaveResponseDTO>("ORDER_NOT_DELIVERED", $"Podrás calificar el pedido {number} cuando lo recibas.");
        if ((order is not null ? order.RatingScore : external!.RatingScore) is not null)
            return Failed<RatingSaveResponseDTO>("ORDER_ALREADY_RATED", $"Ya calificaste el pedido {number}.");

        if (order is not null) (order.RatingScore, order.RatingComment) = (rating.Score, rating.Comment!.Trim());
        else (external!.RatingScore, external.RatingComment) = (rating.Score, rating.Comment!.Trim());
        rating.EntityId = order?.Id;
        var message = $"¡Gracias! Guardamos tu calificación del pedido {number}.";
        return new RatingSaveResponseDTO { Successful = true, Message = message, UserMessage = message, Entity = rating };
    }

    // ---- external orders ------------------------------------------------------------------------

    /// <summary>
    /// The caller's external orders, newest first, placed between StartDate and EndDate (whole days, either may be left
    /// out; both are echoed back, as the app shows what the answer says). Another customer's CustomerIdentification →
    /// CUSTOMER_NOT_ALLOWED; a start after the end → INVALID_DATE_RANGE.
    /// </summary>
    private static OrderManagerExternalResponseDTO ExternalOrders(Call call, CustomerRecord customer)
    {
        var store = call.Store;
        var request = call.Read<OrderManagerExternalRequestDTO>();
        var (from, to) = (request.StartDate?.Date, request.EndDate?.Date);
        if (!string.IsNullOrWhiteSpace(request.CustomerIdentification) && request.CustomerIdentification.Trim() != customer.DocumentNumber)
            return Failed<OrderManagerExternalResponseDTO>("CUSTOMER_NOT_ALLOWED", "Solo puedes consultar tus propios pedidos.");
        if (from > to) return Failed<OrderManagerExternalResponseDTO>("INVALID_DATE_RANGE", "La fecha inicial no puede ser posterior a la final.");
        var showIn = request.ShowIn ?? "UIModules_ExternalOrders";
        return new OrderManagerExternalResponseDTO
        {
            Successful = true, StartDate = request.StartDate, EndDate = request.EndDate,
            ExternalOrders = store.Data.ExternalOrders.Where(o => o.CustomerId == customer.Id && (from is null || o.Date.Date >= from) && (to is null || o.Date.Date <= to))
                .OrderByDescending(o => o.Date).Select(o => External(store, customer, o, showIn)).ToList()
        };
    }

    /// <summary>An external order's card: total with taxes (invoiced once it reached that step), lines, tracking steps and options.</summary>
    private static ExternalOrderDTO External(Store store, CustomerRecord customer, ExternalOrderRecord order, string showIn)
    {
        var status = StatusOf(order.Status);
        var lines = order.Items.Select(l => (Line: l, Product: store.Product(l.ProductId))).Where(l => l.Product is not null).ToList();
        var total = Math.Round(lines.Sum(l => l.Line.UnitPrice * l.Line.Quantity * (1 + l.Line.TaxPercent / 100m)), 0);
        var invoiced = Array.IndexOf(Flow, status) >= Array.IndexOf(Flow, OrderStatus.InvoicedOrder) || status == OrderStatus.OrderPartiallyDelivered;
        var address = store.Address(order.AddressId);
        return new ExternalOrderDTO
        {
            ReferenceCodeOrder = order.Number, CustomerReferenceCode = customer.Code, OrderDateFormatted = order.Date.ToString("dd/MM/yyyy", Colombia),
            PaymentMethod = order.PaymentMethod, TotalOrderFormatted = Money(total), TotalInvoiceFormatted = invoiced ? Money(total) : null,
            StatusOrder = Describe(status), SalesZoneReferenceCode = order.SalesZone, SellerName = order.SellerName, SellerMobile = order.SellerMobile,
            BranchOfficeName = store.Data.BranchOffices.FirstOrDefault(b => b.Id == store.BranchOfficeOf(Guid.Empty, order.AddressId))?.Name,
            Address = address is null ? null : $"{address.Name}: {address.Street}", TransporterName = order.TransporterName, VehiclePlate = order.VehiclePlate,
            QualifyTransporter = Delivered(status) && order.RatingScore is null,
            Detail = lines.Select(l => new ExternalOrderDetailDTO
            {
                ProductName = l.Product!.Name, ProductUnit = l.Product.Unit, ProductPrice = l.Line.UnitPrice, ProductPriceFormatted = Money(l.Line.UnitPrice),
                ProductQuantity = l.Line.Quantity, TotalLineFormatted = Money(l.Line.UnitPrice * l.Line.Quantity)
            }).ToList(),
            Statuses = Steps(status, order.Date).Select(s => new ExternalOrderTrackingDTO
            {
                StatusName = Describe(s.Status), StatusDate = s.Date, StatusDateFormatted = When(s.Date),
                StatusDescription = StepText(s.Status, $"{order.TransporterName} ({order.VehiclePlate})")
            }).ToList(),
            AvailableCommandByUIModules = Options(showIn, status, order.RatingScore is null, order.SellerMobile, "Calificar al transportador")
        };
    }
}
