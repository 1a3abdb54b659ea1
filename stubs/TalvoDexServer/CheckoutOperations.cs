// TalvoDex backend stand-in for this project (not the real TalvoDex backend): the checkout operations (addresses,
// the validated order, delivery slots, payment methods and saved cards, coupons, policies, the questions asked per
// department, creating the order and its summary), in the app's own TalvoDex.Core.DTO types. Carts are priced by
// CartOperations.Recalculate, so the checkout's totals are the cart's; creating the order empties the saved cart.
using System.Globalization;
using OnlinePayments.Core.DTO.CreditCard;
using TalvoDex.Core.DTO;
using TalvoDex.Core.DTO.Entity;
using TalvoDex.Core.Shared.Enums;
using static TalvoDexServer.CartOperations;
using static TalvoDexServer.StartOperations;
using Ops = TalvoDex.Core.Shared.OperationNames;

namespace TalvoDexServer;

public static class CheckoutOperations
{
    private static readonly CultureInfo Colombia = CultureInfo.GetCultureInfo("es-CO");
    private const string MinimumOrderError = "STORECART_ERROR_MINIMUM_ORDER_AMOUNT";

    public static void Register(IDictionary<string, Func<Call, Reply>> handlers)
    {
        handlers[Ops.CustomerManaged.GetAddressesByCustomerId] = Addresses;
        handlers[Ops.CustomerManaged.UpdateCustomerInformation] = UpdateContact;
        handlers[Ops.CustomerActiveInformation.UpdateContactMeans] = UpdateContactMeans;
        handlers[Ops.StoreCart.StoreCartGroupValidations] = call => ForCustomer(call, (_, _, customer) =>
        {
            var (answer, group) = Validated(call.Store, call.Read<StoreCartGroupValidateRequestDTO>().Entity, customer);
            return new StoreCartGroupValidateResponseDTO { Successful = answer.Successful, ErrorCode = answer.ErrorCode, Message = answer.Message, UserMessage = answer.UserMessage, Entity = group! };
        });
        handlers[Ops.StoreCart.GroupApplyCoupon] = call => ForCustomer(call, (_, _, customer) => ApplyCoupon(call, customer));
        handlers[Ops.Trade.GetOrderSchedulerList] = _ => new Reply(Slots(DateTime.Today));
        handlers[Ops.AvailablePaymentMethod.GetAllAvailablePaymentMethods] = call => ForCustomer(call, (_, _, customer) => PaymentMethods(call, customer));
        handlers[Ops.CustomerManaged.GetCreditCardCollection] = call => WithCustomer(call, new CreditCardCollectionResponseDTO(), (_, customer) => new Reply(
            new CreditCardCollectionResponseDTO
            {
                Success = true,
                Cards = call.Store.Data.CreditCards.Where(c => c.CustomerId == customer.Id).Select(c => new CreditCardItemResponseDTO
                {
                    CardToken = c.Token, CardType = c.Type, CardNumber = c.Number, CardBin = c.Bin, CardExpiryMonth = c.ExpiryMonth,
                    CardExpiryYear = c.ExpiryYear, CardHolderName = c.HolderName, CardStatus = "valid"
                }).ToList()
            }));
        handlers[Ops.CouponManager.GetAllInCheckout] = call => WithCustomer(call, new ApplicableCouponGetAllInCheckoutResponseDTO(), (_, _) => Coupons(call));
        handlers[Ops.AcceptancePolicies.GetAll] = call => MarkingOperations.Query<AcceptancePoliciesDTO, AcceptancePoliciesCollectionResponseDTO>(
            call.Read<AcceptancePoliciesRequestDTO>(), call.Store.Data.AcceptancePolicies.Select(p => new AcceptancePoliciesDTO
            {
                Id = p.Id, CustomerGroup = p.CustomerGroup, AcceptancePoliciesText = p.Text, IsDeleted = p.IsDeleted
            }));
        handlers[Ops.ProductClassification.GetDepartmentByProductId] = Departments;
        handlers[Ops.UimessageByClassification.GetUIMessagesPendingByAnswer] = call => ForCustomer(call, (_, user, _) => PendingQuestions(call, user));
        handlers[Ops.UiuserAnswerByValidationMessage.SaveChanges] = call => ForCustomer(call, (_, user, _) => SaveAnswer(call, user));
        handlers[Ops.UimessageUser.GetByKey] = call => ForCustomer(call, (_, user, _) => ContactMessage(call, user));
        handlers[Ops.Trade.CreateOrderGroup] = call => ForCustomer(call, (_, _, customer) => CreateOrder(call, customer));
        handlers[Ops.OrderManager.GetOrderSummary] = call => ForCustomer(call, (_, _, customer) => Summary(call, customer));
    }

    /// <summary>For answers that are not a ResponseBase: runs <paramref name="work"/> for the caller, or answers INVALID_TOKEN with <paramref name="empty"/>.</summary>
    internal static Reply WithCustomer(Call call, object empty, Func<UserRecord, CustomerRecord, Reply> work)
    {
        var user = call.Store.FindSession(call.TokenId) is { } session ? call.Store.UserById(session.UserId) : null;
        var customer = user is null ? null : call.Store.CustomerOf(user.Id);
        return user is null || customer is null
            ? new Reply(empty, SecurityOperations.InvalidToken, "La sesión no es válida o expiró; inicia sesión de nuevo.")
            : work(user, customer);
    }

    // ---- addresses and contact information ---------------------------------------------------------

    /// <summary>The caller's addresses (the payload is the customer's id); contact data is the user's.</summary>
    private static Reply Addresses(Call call) => WithCustomer(call, new CustomerAddressColletionDTO(), (user, customer) =>
    {
        var store = call.Store;
        if (call.Read<Guid>() is var asked && asked != Guid.Empty && asked != customer.Id)
            return new Reply(new CustomerAddressColletionDTO(), "CUSTOMER_NOT_ALLOWED", "Solo puedes consultar tus propias direcciones.");
        return new Reply(new CustomerAddressColletionDTO(store.Data.Addresses.Where(a => a.CustomerId == customer.Id).Select(a => AccountOperations.ToDTO(store, user, customer, a))));
    });

    /// <summary>New e-mail and mobile of the caller (kept on the user, where the addresses take them from).</summary>
    private static Reply UpdateContact(Call call) => WithCustomer(call, new UpdateCustInformationResponseDTO(), (user, customer) =>
    {
        var request = call.Read<UpdateCustInformationRequestDTO>();
        var email = request.Email?.Trim().ToLowerInvariant() ?? "";
        var mobile = request.MobilePhone?.Trim() ?? "";
        string? problem = request.CustomerId != Guid.Empty && request.CustomerId != customer.Id ? "Solo puedes actualizar tus propios datos."
            : !System.Net.Mail.MailAddress.TryCreate(email, out _) ? "El correo no es válido."
            : mobile.Length != 10 || !mobile.All(char.IsDigit) ? "El celular debe tener 10 dígitos."
            : call.Store.Data.Users.Any(u => u.Id != user.Id && u.Email.Equals(email, StringComparison.OrdinalIgnoreCase)) ? "Ese correo ya está registrado."
            : null;
        if (problem is null) (user.Email, user.PhoneNumber) = (email, mobile);
        return new Reply(new UpdateCustInformationResponseDTO { Successful = problem is null, Message = problem ?? "Actualizamos tus datos de contacto." });
    });

    /// <summary>UpdateContactMeans (Mis Tarjetas, a new card's e-mail): keeps the e-mail and phone number that the request sends.</summary>
    private static Reply UpdateContactMeans(Call call) => ForCustomer(call, (_, user, _) =>
    {
        var request = call.Read<CustomerActiveInformationContactMeansSaveChangesRequestDTO>();
        var email = request.Email?.Trim().ToLowerInvariant() ?? "";
        var phone = request.PhoneNumber?.Trim() ?? "";
        string? problem = email.Length > 0 && !System.Net.Mail.MailAddress.TryCreate(email, out _) ? "El correo no es válido."
            : call.Store.Data.Users.Any(u => u.Id != user.Id && email.Length > 0 && u.Email.Equals(email, StringComparison.OrdinalIgnoreCase)) ? "Ese correo ya está registrado."
            : null;
        if (problem is null)
            (user.Email, user.PhoneNumber) = (email.Length > 0 ? email : user.Email, phone.Length > 0 ? phone : user.PhoneNumber);
        return new CustomerActiveInformationContactMeansSaveChangesResponseDTO
        {
            Successful = problem is null, Message = problem ?? "Actualizamos tus datos de contacto.", UserMessage = problem!, Entity = new()
        };
    });

    // ---- the validated order and coupons --------------------------------------------------------

    private static StoreCartDTO Cart(GroupStoreCartDTO group) => new()
    {
        OrderId = group.OrderId, ClientCartId = group.ClientCartId, UserId = group.UserId, CustomerInformation = group.CustomerInformation ?? new(),
        ItemCollection = group.ItemCollection ?? new(),
        CouponInformation = new()
        {
            CouponDiscountCode = group.CouponDataCollection?.FirstOrDefault(c => c.DistributorReferenceCode is null || c.DistributorReferenceCode == Distributor)?.CouponDiscountCode
        }
    };

    /// <summary>
    /// The group cart priced as the cart is (stock, limits, kits, markings, coupon) and kept as the customer's cart;
    /// a cart that needs no merge must reach the minimum order amount (with taxes, as the app compares it).
    /// </summary>
    private static (StoreCartCalculatedResponseDTO Answer, StoreCartGroupCalculatedDTO? Group) Validated(Store store, GroupStoreCartDTO? sent, CustomerRecord customer)
    {
        var cart = Cart(sent ?? new GroupStoreCartDTO());
        var answer = Recalculate(store, cart, customer);
        var entity = answer.Entity;
        if (entity is null) return (answer, null);
        if (answer.Successful && entity.SubTotals.SubtotalNetByProducts < entity.MinimumOrderAmount)
        {
            var message = entity.StoreItemCartCollection.Count == 0 ? "Tu carrito está vacío."
                : $"El pedido mínimo es de {entity.MinimumOrderAmountFormatted} con impuestos; te faltan {Money(entity.MinimumOrderAmount - entity.SubTotals.SubtotalNetByProducts)}.";
            (answer.Successful, answer.ErrorCode, answer.Message, answer.UserMessage) = (false, MinimumOrderError, message, message);
        }
        return (answer, new StoreCartGroupCalculatedDTO { StoreCartCollection = [entity], Totals = entity.SubTotals, ItemCollection = entity.StoreItemCartCollection });
    }

    /// <summary>The group cart with its coupon: refused (COUPON_ERROR) when unknown, expired or the order is below its minimum; no code removes it.</summary>
    private static StoreCartGroupCalculatedResponseDTO ApplyCoupon(Call call, CustomerRecord customer)
    {
        var sent = call.Read<StoreCartGroupCalculatedRequestDTO>().Entity ?? new GroupStoreCartDTO();
        var code = Cart(sent).CouponInformation.CouponDiscountCode?.Trim();
        var answer = Recalculate(call.Store, Cart(sent), customer);
        if (answer.ErrorCode == nameof(StoreCartErrorCode.COUPON_ERROR_REMOVE) || answer.Entity is null)
            return Failed<StoreCartGroupCalculatedResponseDTO>(answer.Entity is null ? answer.ErrorCode : "COUPON_ERROR", answer.UserMessage);
        var totals = answer.Entity.SubTotals;
        var message = string.IsNullOrEmpty(code) ? "Quitamos el cupón de tu pedido." : $"Aplicamos el cupón {code.ToUpperInvariant()}: ahorras {totals.SubtotalCouponsFormatted}.";
        return new StoreCartGroupCalculatedResponseDTO
        {
            Successful = true, Message = message, UserMessage = message,
            Entity = new StoreCartGroupCalculatedDTO { StoreCartCollection = [answer.Entity], Totals = totals, ItemCollection = answer.Entity.StoreItemCartCollection }
        };
    }

    /// <summary>Active coupons for the carts sent (priced by the validation): unexpired ones, with whether the order reaches their minimum, and expired ones.</summary>
    private static Reply Coupons(Call call)
    {
        var gross = call.Read<ApplicableCouponGetAllInCheckoutRequestDTO>().StoreCartCollection?.Sum(c => c.SubTotals?.SubtotalGrossByProducts ?? 0) ?? 0;
        var coupons = call.Store.Data.Coupons.Where(c => c.Active).ToList();
        string Terms(CouponRecord c) => $"{c.Description}. {c.DiscountPercent:0}% sobre los productos antes de impuestos, en compras desde {Money(c.MinimumAmount)}, hasta el {c.ValidUntil:dd/MM/yyyy}.";
        return new Reply(new ApplicableCouponGetAllInCheckoutResponseDTO
        {
            ApplicableCoupon = coupons.Where(c => c.ValidUntil >= DateTime.Today).Select(c => new ApplicableCouponDTO
            {
                CouponCode = c.Code, Description = c.Description, CouponTypes = [CouponTypeEnum.Basic], MinimumAmount = c.MinimumAmount,
                MinimumAmoutFormatted = Money(c.MinimumAmount), AccomplishedMinimumAmount = gross >= c.MinimumAmount, PercentageDiscount = c.DiscountPercent,
                AmountDiscount = Math.Round(gross * c.DiscountPercent / 100m, 0), AmountDiscountFormatted = Money(Math.Round(gross * c.DiscountPercent / 100m, 0)),
                DueDate = c.ValidUntil, DueDateFormatted = c.ValidUntil.ToString("dd/MM/yyyy"), DistributorReferenceCode = Distributor, TermsConditions = Terms(c)
            }).ToList(),
            ExpiredCoupon = coupons.Where(c => c.ValidUntil < DateTime.Today).Select(c => new ExpiredCouponDTO
            {
                CouponCode = c.Code, Description = c.Description, CouponTypes = [CouponTypeEnum.Basic], MinimumAmount = c.MinimumAmount,
                MinimumAmoutFormatted = Money(c.MinimumAmount), PercentageDiscount = c.DiscountPercent, DueDate = c.ValidUntil,
                DueDateFormatted = c.ValidUntil.ToString("dd/MM/yyyy"), DistributorReferenceCode = Distributor, TermsConditions = Terms(c),
                ExpirationMessage = $"Venció el {c.ValidUntil:dd/MM/yyyy}."
            }).ToList()
        });
    }

    // ---- delivery slots, payment methods, departments, questions and messages ---------------------

    /// <summary>Delivery slots: morning and afternoon of the next three days from tomorrow, Sundays left out.</summary>
    private static OrderSchedulerCollectionDTO Slots(DateTime today)
    {
        var slots = new OrderSchedulerCollectionDTO();
        foreach (var day in Enumerable.Range(1, 4).Select(n => today.AddDays(n)).Where(d => d.DayOfWeek != DayOfWeek.Sunday).Take(3))
        foreach (var (from, to) in new[] { (8, 12), (14, 18) })
        {
            var date = day.ToString("dddd d 'de' MMMM", Colombia);
            slots.Add(new OrderSchedulerDTO { Id = StableId($"Slot:{day:yyyy-MM-dd}:{from}"), Name = $"{char.ToUpper(date[0])}{date[1..]}, {from}:00 a {to}:00" });
        }
        return slots;
    }

    /// <summary>
    /// The seed's payment methods whose maximum the order's total does not pass, for one of the caller's addresses; credit
    /// only for a customer with a quota, which is its available value.
    /// </summary>
    private static PurchaseAvailablePaymentMethodCollectionResponseDTO PaymentMethods(Call call, CustomerRecord customer)
    {
        var request = call.Read<PurchaseAvailablePaymentMethodRequestDTO>();
        if (call.Store.Address(request.CustomerAddressId) is { } address && address.CustomerId != customer.Id)
            return Failed<PurchaseAvailablePaymentMethodCollectionResponseDTO>("ADDRESS_NOT_FOUND", "La dirección no pertenece al cliente.");
        return new PurchaseAvailablePaymentMethodCollectionResponseDTO
        {
            Successful = true,
            EntityCollection = call.Store.Data.PaymentMethods.Where(m => m.MaximumAmount == 0 || request.TotalOrder <= m.MaximumAmount)
                .Where(m => m.Type != PaymentMethodType.Credit || customer.CreditLimit > 0).OrderBy(m => m.Sort)
                .Select(m => new PurchaseAvailablePaymentMethodDTO
                {
                    Id = m.Id, PaymentMethodId = m.Id, Name = m.Name, InternalCode = m.Code, PaymentMethodType = m.Type, ActiveInMobile = true, ActiveInWeb = true,
                    Sort = m.Sort, IconPath = m.Icon, ImagePath = m.Icon, AvailableValue = customer.CreditLimit, AvailableValueFormatted = StartOperations.Money(customer.CreditLimit)
                }).ToList()
        };
    }

    /// <summary>The departments of the products asked for.</summary>
    private static Reply Departments(Call call)
    {
        var store = call.Store;
        var departments = (call.Read<DepartmentRequestDTO>().ProductIds ?? new()).Select(store.Product).OfType<ProductRecord>()
            .Select(p => CatalogOperations.Place(store, p.CategoryId).Department).OfType<CategoryRecord>().DistinctBy(d => d.Id);
        return new Reply(new DepartmentCollectionResponseDTO
        {
            Successful = true,
            EntityCollection = departments.Select(d => new ClassificationDTO { Id = d.Id, Name = d.Name, Sort = (short)d.Sort, IsActive = true }).ToList()
        });
    }

    /// <summary>The questions of the departments sent that the caller has not accepted yet.</summary>
    private static UIMessageCollectionResponseDTO PendingQuestions(Call call, UserRecord user)
    {
        var departments = call.Read<UIMessagesPendingByUserAnswerRequestDTO>().ClassificationIds ?? new();
        return new UIMessageCollectionResponseDTO
        {
            Successful = true,
            UIMessages = call.Store.Data.ClassificationMessages
                .Where(m => departments.Contains(m.ClassificationId) && !call.Store.AcceptedMessages.Contains((user.Id, m.Id)))
                .Select(m => new UIMessageDTO
                {
                    Id = m.Id, ClassificationId = m.ClassificationId, CheckOutValidationMessage = m.Message, CheckOutViewMessage = m.Message,
                    Style = UIMessageStyleEnum.Info.ToString(), UIMessageStyle = UIMessageStyleEnum.Info,
                    Options = m.Options.Select((o, i) => new UIMessageOptionDTO
                    {
                        Id = o.Id, UimessageByClassificationId = m.Id, DisplayIndex = i, AnswerText = o.Answer, MessageTitleByAnswer = o.Title, MessageByAnswer = o.Text,
                        IsSaveableAnswer = i == 0
                    }).ToList()
                }).ToList()
        };
    }

    /// <summary>Keeps the caller's accepting answer (the question's first option) so the question is not asked again.</summary>
    private static UiuserAnswerByValidationMessageSaveChangesResponseDTO SaveAnswer(Call call, UserRecord user)
    {
        var answer = call.Read<UiuserAnswerByValidationMessageSaveChangesRequestDTO>().Entity ?? new UiuserAnswerByValidationMessageDTO();
        var question = call.Store.Data.ClassificationMessages.FirstOrDefault(m => m.Id == answer.UimessageByClassificationId);
        if (question is null || question.Options.FindIndex(o => o.Id == answer.UianswerByValidationMessageId) != 0)
            return Failed<UiuserAnswerByValidationMessageSaveChangesResponseDTO>("ANSWER_NOT_FOUND", "La respuesta no corresponde a la pregunta.");
        call.Store.AcceptedMessages.Add((user.Id, question.Id));
        answer.Id = StableId($"Answer:{user.Id}:{question.Id}");
        (answer.UserId, answer.Username) = (user.Id, user.Username);
        return new UiuserAnswerByValidationMessageSaveChangesResponseDTO { Successful = true, Entity = answer };
    }

    /// <summary>UpdateCustomerInformation: asks the caller to complete the contact data the checkout needs; other keys have no message.</summary>
    private static UimessageUserResponseDTO ContactMessage(Call call, UserRecord user)
    {
        var key = call.Read<UimessageUserGetByKeyRequestDTO>().UIMessageKey;
        var incomplete = key == UIMessageKeyEnum.UpdateCustomerInformation && (string.IsNullOrWhiteSpace(user.Email) || string.IsNullOrWhiteSpace(user.PhoneNumber));
        return new UimessageUserResponseDTO
        {
            Successful = true,
            Entity = new UimessageUserDTO
            {
                Id = StableId($"UIMessage:{key}"), UimessageKey = key.ToString(), IsVisible = incomplete, Style = UIMessageStyleEnum.Warning.ToString(),
                CheckOutViewMessage = incomplete ? "Completa tu correo y tu celular para que podamos confirmarte el pedido." : null!
            }
        };
    }

    // ---- the order ------------------------------------------------------------------------------

    /// <summary>An order's code: the number after the last dash of its number (PED-000802 → 802).</summary>
    internal static long Code(string number) => long.TryParse(number.Split('-')[^1], out var code) ? code : 0;

    /// <summary>
    /// Places the order from the group cart, validated as StoreCartGroupValidations validates it (a cart that needs a
    /// merge, a coupon that does not apply or an order below the minimum is refused): the payment method must be one
    /// the order may use; a card is charged through the gateway stand-in (declined unless ApprovePayments); the order
    /// goes to Orders with the cart's lines and totals, the stock is taken and the customer's saved cart is emptied. A
    /// bank transfer answers Unpaid with the payment URL (setting PaymentUrlFormat with the order number).
    /// </summary>
    private static CreateOrderGroupResponseDTO CreateOrder(Call call, CustomerRecord customer)
    {
        var store = call.Store;
        var sent = call.Read<CreateOrderGroupRequestDTO>().Entity ?? new GroupStoreCartDTO();
        var payment = sent.PaymentDataCollection?.FirstOrDefault(p => p.DistributorReferenceCode is null || p.DistributorReferenceCode == Distributor);
        var method = store.Data.PaymentMethods.FirstOrDefault(m => m.Code == payment?.PaymentMethodCode);
        if (method is null) return Failed<CreateOrderGroupResponseDTO>("PAYMENT_METHOD_REQUIRED", "Elige un medio de pago.");
        var slotId = sent.DispatchDataCollection?.FirstOrDefault()?.SchedulerId;
        var slot = slotId is null || slotId == Guid.Empty ? null : Slots(DateTime.Today).FirstOrDefault(s => s.Id == slotId);
        if (slotId is not null && slotId != Guid.Empty && slot is null)
            return Failed<CreateOrderGroupResponseDTO>("SCHEDULER_NOT_AVAILABLE", "Esa franja de entrega ya no está disponible; elige otra.");

        var (answer, _) = Validated(store, sent, customer);
        var cart = answer.Entity is null ? null : store.Data.Carts.FirstOrDefault(c => c.Id == answer.Entity.Id && c.CustomerId == customer.Id);
        if (!answer.Successful || cart is null)
            return Failed<CreateOrderGroupResponseDTO>(answer.ErrorCode ?? "ADDRESS_NOT_FOUND", answer.UserMessage ?? "Elige una de tus direcciones.");
        var totals = answer.Entity!.SubTotals;
        if (method.MaximumAmount > 0 && totals.TotalOrder > method.MaximumAmount)
            return Failed<CreateOrderGroupResponseDTO>("PAYMENT_METHOD_NOT_AVAILABLE", $"{method.Name} admite pedidos hasta {Money(method.MaximumAmount)}.");
        var card = method.Type == PaymentMethodType.CreditCard ? store.Data.CreditCards.FirstOrDefault(c => c.CustomerId == customer.Id && c.Token == payment!.CreditCardToken) : null;
        if (method.Type == PaymentMethodType.CreditCard)
        {
            if (!string.IsNullOrEmpty(payment!.CreditCardToken) && card is null)
                return Failed<CreateOrderGroupResponseDTO>("CARD_NOT_FOUND", "No encontramos esa tarjeta entre las tuyas.");
            if (!store.ApprovePayments)
                return Failed<CreateOrderGroupResponseDTO>("PAYMENT_DECLINED", "La entidad rechazó el pago con tu tarjeta; intenta con otro medio de pago.");
        }

        var status = method.Type switch
        {
            PaymentMethodType.BankTransfer => OrderStatus.Unpaid, PaymentMethodType.CreditCard => OrderStatus.PaymentCompleted, _ => OrderStatus.Created
        };
        var order = new OrderRecord
        {
            Id = Guid.NewGuid(), Number = $"PED-{store.Data.Orders.Select(o => Code(o.Number)).DefaultIfEmpty(0).Max() + 1:D6}", CustomerId = customer.Id,
            AddressId = cart.AddressId, Date = DateTime.Now, Status = status.ToString(), CouponCode = cart.CouponCode, Items = cart.Items.ToList(),
            PaymentMethod = method.Code, Delivery = slot?.Name, Subtotal = totals.SubtotalGrossByProducts, CouponDiscount = totals.SubtotalCoupons,
            Marking = totals.SubtotalMarkingValueByProducts, Total = totals.TotalOrder,
            CardType = card?.Type, CardNumber = card?.Number
        };
        var office = store.BranchOfficeOf(Guid.Empty, cart.AddressId);
        void Take(Guid productId, int units)
        {
            var product = store.Product(productId)!;
            if (product.StockByBranchOffice.ContainsKey(office)) product.StockByBranchOffice[office] -= units;
            else product.Stock -= units;
        }
        foreach (var line in order.Items)
        {
            Take(line.ProductId, line.Quantity);
            foreach (var part in line.Components) Take(part.ProductId, part.Quantity * line.Quantity);
        }
        store.Data.Orders.Add(order);
        (cart.Items, cart.CouponCode) = (new(), null);

        var url = status == OrderStatus.Unpaid ? string.Format(store.Setting("PaymentUrlFormat", "https://pagos.talvodex.co/pse/{0}"), order.Number) : null;
        var message = status == OrderStatus.Unpaid ? $"Creamos tu pedido {order.Number} por {Money(order.Total)}; termina el pago en PSE."
            : $"Recibimos tu pedido {order.Number} por {Money(order.Total)}{(slot is null ? "" : $"; lo entregamos el {slot.Name}")}.";
        return new CreateOrderGroupResponseDTO
        {
            Successful = true, Message = message, UserMessage = message,
            Entity = new OrderGroupInfoDTO
            {
                Orders = [new CreateOrderInfoDTO { DistributorReferenceCode = Distributor, Id = order.Id, Code = Code(order.Number), OrderStatus = status, PaymentTransactionMessage = url ?? message }]
            }
        };
    }

    /// <summary>
    /// The caller's order: its lines, amounts and status. An order waiting for its bank transfer is settled here by the
    /// gateway stand-in: paid with ApprovePayments, else declined (PaymentError); either way OrderStatusSuccess tells.
    /// </summary>
    private static StoreOrderSummaryResponseDTO Summary(Call call, CustomerRecord customer)
    {
        var store = call.Store;
        var id = call.Read<StoreOrderSummaryRequestDTO>().OrderId;
        var order = store.Data.Orders.FirstOrDefault(o => o.Id == id && o.CustomerId == customer.Id);
        if (order is null) return Failed<StoreOrderSummaryResponseDTO>("ORDER_NOT_FOUND", "No encontramos ese pedido.");
        var status = Enum.TryParse<OrderStatus>(order.Status, out var known) ? known : OrderStatus.Created;
        if (status == OrderStatus.Unpaid) order.Status = (status = store.ApprovePayments ? OrderStatus.PaymentCompleted : OrderStatus.PaymentError).ToString();
        var failed = status is OrderStatus.PaymentError or OrderStatus.Error;
        var message = failed ? $"El pago del pedido {order.Number} no fue aprobado." : $"Tu pedido {order.Number} por {Money(order.Total)} quedó confirmado.";
        var tax = order.Total + order.CouponDiscount - order.Marking - order.Subtotal;
        return new StoreOrderSummaryResponseDTO
        {
            Successful = true, Message = message, UserMessage = message,
            Entity = new StoreOrderSummaryDTO
            {
                Code = Code(order.Number), OrderStatus = status, OrderStatusSuccess = !failed, CustomerAddressId = order.AddressId,
                Details = order.Items.Select(i => (Line: i, Product: store.Product(i.ProductId))).Where(i => i.Product is not null).Select(i => new StoreOrderDetailSummaryDTO
                {
                    ProductName = i.Product!.Name, Quantity = i.Line.Quantity, Price = i.Line.UnitPrice, PriceFormatted = Money(i.Line.UnitPrice),
                    ImageFullPath = CatalogOperations.ImageUrl(store, i.Product.Image)
                }).ToList(),
                SubTotals = new[] { ("Subtotal", order.Subtotal), ("IVA", tax), ("Cupón", -order.CouponDiscount), ("Marcación", order.Marking), ("Total", order.Total) }
                    .Where(t => t.Item2 != 0 || t.Item1 is "Subtotal" or "Total")
                    .Select((t, i) => new SubtotalDataDTO { Index = i, Label = t.Item1, ValueFormatted = Money(t.Item2) }).ToList()
            }
        };
    }
}
