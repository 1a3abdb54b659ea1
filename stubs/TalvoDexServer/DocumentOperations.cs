// TalvoDex backend stand-in for this project (not the real TalvoDex backend): the customer's pending invoices and their
// payment (through a payment page on this server), payment history, account statement and business certificate (PDFs
// built here, given only after a verification code sent to the user is validated), electronic documents, sales
// advisors, tips, partner sites and notifications, answered from the seed in the app's TalvoDex.Core.DTO types.
using System.ComponentModel;
using System.Globalization;
using System.Net;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Evmeria.Core.Extensions;
using TalvoDex.Core.DTO;
using TalvoDex.Core.DTO.Entity;
using TalvoDex.Core.DTO.Enums;
using TalvoDex.Core.DTO.MoviiRed;
using TalvoDex.Core.Shared.Enums;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Fonts.Standard14Fonts;
using UglyToad.PdfPig.Writer;
using static TalvoDexServer.StartOperations;
using ContentType = TalvoDex.Core.Shared.Attributes.ContentBySupplierContentTypeAttribute.ContentTypeEnum;
using Ops = TalvoDex.Core.Shared.OperationNames;

namespace TalvoDexServer;

public static class DocumentOperations
{
    private const string Pending = "Pending", Approved = "Approved", Expired = "Expired", Statement = "statement", Certificate = "certificate";
    private const string NotYours = "Solo puedes consultar tu propia información.";

    public static void Register(IDictionary<string, Func<Call, Reply>> handlers)
    {
        handlers[Ops.CustomerInvoicePaymentDetail.GetAllCustomerInvoiceByIdentification] = call => ForCustomer(call, (_, _, c) => Invoices(call, c));
        handlers[Ops.PositiveBalanceByCustomer.GetPositiveBalanceByCustomer] = call => ForCustomer(call, (_, _, c) => Balance(call, c));
        handlers[Ops.CustomerInvoicePaymentHeader.PayBill] = call => ForCustomer(call, (_, _, c) => PayBill(call, c));
        handlers[Ops.CustomerInvoicePaymentHeader.GetPaymentStatusMessageByCustomerInvoicePaymentHeader] = call => ForCustomer(call, (_, _, c) => PaymentStatus(call, c));
        handlers[Ops.CustomerPaymentHistory.GetAll] = call => ForCustomer(call, (_, _, c) => History(call, c));
        handlers[Ops.SendVerificationCode.SendToRegisteredData] = call => ForCustomer(call, (s, user, _) => SendCode(call, s, user, registered: true));
        handlers[Ops.SendVerificationCode.Send] = call => ForCustomer(call, (s, user, _) => SendCode(call, s, user, registered: false));
        handlers[Ops.CustomerAccountStatement.Get] = call => ForCustomer(call, (_, user, c) => StatementAnswer(call, user, c, generate: false));
        handlers[Ops.CustomerAccountStatement.GenerateAccountStatementPdf] = call => ForCustomer(call, (_, user, c) => StatementAnswer(call, user, c, generate: true));
        handlers[Ops.CustomerBusinessCertificate.Get] = call => ForCustomer(call, (_, user, c) => CertificateAnswer(call, user, c, generate: false));
        handlers[Ops.CustomerBusinessCertificate.GenerateBusinessCertificatePdf] = call => ForCustomer(call, (_, user, c) => CertificateAnswer(call, user, c, generate: true));
        handlers[Ops.ElectronicDocuments.GetAll] = call => ForCustomer(call, (_, _, c) => Documents(call, c));
        handlers[Ops.ElectronicDocuments.Get] = call => ForCustomer(call, (_, _, c) => DocumentFile(call, c));
        handlers[Ops.CustomerActiveInformation.GetAllSellerRelated] = call => ForCustomer(call, (_, _, c) => Sellers(call, c));
        handlers[Ops.ContentBySupplier.GetAllActivesInMyAccount] = call => Contents(call, null, call.Read<ContentBySupplierActivesRequestDTO>().BranchOfficeId);
        handlers[Ops.ContentBySupplier.GetAllByContentCategoryId] = call =>
        {
            var request = call.Read<ContentBySupplierRequestDTO>();
            return Contents(call, request.ContentBySupplierCategoryId, request.BranchOfficeId);
        };
        handlers[Ops.ContentBySupplierCategory.GetSubCategoriesClassificationByFatherId] = SubCategories;
        handlers[Ops.ContentBySupplierRating.SaveChanges] = call => ForCustomer(call, (_, user, _) => RateContent(call, user));
        handlers[Ops.ContentBySupplierDownload.SaveChanges] = call => ForCustomer(call, (_, user, _) => Download(call, user));
        handlers[Ops.AllianceIntegration.GetInformation] = call => ForCustomer(call, (_, _, c) =>
        {
            var request = call.Read<AllianceIntegrationRequestDTO>();
            var alliance = call.Store.Data.Alliances.FirstOrDefault(a => a.Id == request.Id) ?? call.Store.Data.Alliances.FirstOrDefault(a => a.Type == request.AllianceType);
            var (url, error) = AllianceUrl(call.Store, alliance, c, request.CustomerAddressId);
            return url is null ? Failed<AllianceIntegrationResponseDTO>(error!.Value.Code, error.Value.Text)
                : new AllianceIntegrationResponseDTO { Successful = true, Url = url, ResponseUrlCollection = alliance!.ClosingUrls.ToList() };
        });
        handlers[Ops.MoviiRed.GenerateTokenWithUrl] = call => ForCustomer(call, (_, _, c) =>
        {
            var request = call.Read<MoviiRedRequestDTO>();
            var (url, error) = request.CustomerId != Guid.Empty && request.CustomerId != c.Id ? (null, ("CUSTOMER_NOT_ALLOWED", NotYours))
                : AllianceUrl(call.Store, call.Store.Data.Alliances.FirstOrDefault(a => a.Type == "Moviired"), c, request.CustomerAddressId);
            return url is null ? Failed<MoviiRedResponseDTO>(error!.Value.Code, error.Value.Text) : new MoviiRedResponseDTO { Successful = true, Url = url };
        });
        handlers[Ops.AlliancePetitionManager.GetOffCorssUrl] = call => ForCustomer(call, (_, user, c) =>
        {
            var request = call.Read<OffCorssRequestDTO>();
            var (url, error) = request.CustomerId != c.Id ? (null, ("CUSTOMER_NOT_ALLOWED", NotYours))
                : request.CustomerAddressId == Guid.Empty ? (null, ("ADDRESS_REQUIRED", "Elige la dirección de entrega antes de entrar."))
                : string.IsNullOrEmpty(user.Email) ? (null, ("EMAIL_REQUIRED", "Registra tu correo electrónico para entrar."))
                : AllianceUrl(call.Store, call.Store.Data.Alliances.FirstOrDefault(a => a.Type == "OffCorss"), c, request.CustomerAddressId);
            return url is null ? Failed<OffCorssResponseDTO>(error!.Value.Code, error.Value.Text) : new OffCorssResponseDTO { Successful = true, Url = url };
        });
        handlers[Ops.NotificationsByCustomer.GetAllNotifications] = call => ForCustomer(call, (_, _, c) => Notifications(call, c));
        handlers[Ops.NotificationsByCustomer.GetFullInfo] = call => ForCustomer(call, (_, _, c) => Notification(call, c));
        handlers[Ops.NotificationsByCustomer.NumberOfUnreadNotifications] = call => ForCustomer(call, (_, _, c) =>
            OwnCustomer(call.Read<NotificationsByCustomerInformationRequestDTO>().CustomerId, c)
                ? new NotificationsUnreadResponseDTO { Successful = true, Entity = new(), NumberOfUnreadNotification = ActiveNotifications(call.Store, c).Count(n => !n.Read) }
                : Failed<NotificationsUnreadResponseDTO>("CUSTOMER_NOT_ALLOWED", NotYours));
    }

    /// <summary>The invoice payment page, the files built for the customers and the tips' pages (plain HTTP on the same port).</summary>
    public static void MapRoutes(WebApplication app)
    {
        // As a payment gateway does, the page pays and then returns to the shop's answer URL, when the payment has one.
        app.MapGet("/gateway/invoices/pay/{id:guid}", (Guid id, Store store) =>
        {
            lock (store)
            {
                var page = PayPage(store, id);
                return store.Data.InvoicePayments.FirstOrDefault(p => p.Id == id)?.ReturnUrl is { Length: > 0 } back ? Results.Redirect(back) : Html(page);
            }
        });
        app.MapGet("/documents/{token}/{name}", (string token, Store store) =>
        {
            lock (store) return store.Files.TryGetValue(token, out var file) ? Results.File(file.Bytes, file.ContentType, file.FileName) : Results.NotFound();
        });
        app.MapGet("/content/{id:guid}.{ext}", (Guid id, string ext, Store store) =>
        {
            ContentRecord? tip;
            lock (store) tip = store.Data.Contents.FirstOrDefault(c => c.Id == id);
            return (tip, ext) switch
            {
                ({ Type: "Text" }, "html") => Html($"<h1>{Enc(tip.Title)}</h1>" + string.Concat(tip.Body.Split('\n').Select(p => $"<p>{Enc(p)}</p>"))),
                ({ Type: "Document" }, "pdf") => Results.File(Pdf(tip.Title, tip.Body.Split('\n')), "application/pdf", $"{tip.Id}.pdf"),
                _ => Results.NotFound()
            };
        });
    }

    // ---- helpers -------------------------------------------------------------------------------

    private static bool OwnCustomer(Guid id, CustomerRecord c) => id == Guid.Empty || id == c.Id;
    private static bool OwnIdentification(string? id, CustomerRecord c) => string.IsNullOrWhiteSpace(id) || id.Trim() == c.DocumentNumber;
    private static string Day(DateTime date) => date.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
    private static string Enc(string text) => WebUtility.HtmlEncode(text);
    private static IResult Html(string body) => Results.Content(
        $"<!DOCTYPE html><html><head><meta charset=\"utf-8\"><meta name=\"viewport\" content=\"width=device-width\"><title>TalvoDex</title></head><body>{body}</body></html>", "text/html; charset=utf-8");
    private static string Describe(Enum value) =>
        value.GetType().GetField(value.ToString())?.GetCustomAttribute<DescriptionAttribute>()?.Description ?? value.ToString();
    private static SellerRecord? SellerOf(Store store, CustomerRecord c) =>
        store.Data.Sellers.FirstOrDefault(s => s.CustomerId == c.Id && store.Address(s.AddressId)?.IsDefault == true) ?? store.Data.Sellers.FirstOrDefault(s => s.CustomerId == c.Id);

    /// <summary>An A4 PDF: a bold title, then lines of 10-point Helvetica (its standard fonts have no accents, so they are dropped), pages added as they fill.</summary>
    internal static byte[] Pdf(string title, IEnumerable<string> lines)
    {
        static string Plain(string text) => new(text.Normalize(NormalizationForm.FormD).Where(ch => CharUnicodeInfo.GetUnicodeCategory(ch) != UnicodeCategory.NonSpacingMark)
            .Select(ch => ch is '\u00a0' or '\u202f' ? ' ' : ch).Where(ch => ch is >= ' ' and <= '~').ToArray());
        var builder = new PdfDocumentBuilder();
        var (font, bold) = (builder.AddStandard14Font(Standard14Font.Helvetica), builder.AddStandard14Font(Standard14Font.HelveticaBold));
        var page = builder.AddPage(PageSize.A4);
        page.AddText(Plain(title), 15, new PdfPoint(50, 790), bold);
        var y = 762.0;
        foreach (var line in lines)
        {
            if (y < 50) (page, y) = (builder.AddPage(PageSize.A4), 790);
            page.AddText(Plain(line), 10, new PdfPoint(50, y), font);
            y -= 15;
        }
        return builder.Build();
    }

    /// <summary>Keeps a built file under a new random token; its URL is on this server.</summary>
    private static (FileRecord File, string Url) Keep(Call call, CustomerRecord c, string kind, string name, string type, byte[] bytes)
    {
        var file = new FileRecord { Token = Store.NewSecret(16), CustomerId = c.Id, Kind = kind, FileName = name, ContentType = type, Bytes = bytes, Created = DateTime.Now };
        call.Store.Files[file.Token] = file;
        return (file, FileUrl(call, file));
    }
    private static string FileUrl(Call call, FileRecord f) => $"{call.BaseUrl}/documents/{f.Token}/{Uri.EscapeDataString(f.FileName)}";

    // ---- invoices and their payment ----------------------------------------------------------

    /// <summary>A payment left pending longer than an access link lives (LinkLifetime) has expired and frees its invoices.</summary>
    private static string StatusOf(Store store, InvoicePaymentRecord p) => p.Status == Pending && p.Created.Add(store.LinkLifetime) < DateTime.Now ? Expired : p.Status;
    private static IEnumerable<InvoicePaymentRecord> PendingPayments(Store store, CustomerRecord c) =>
        store.Data.InvoicePayments.Where(p => p.CustomerId == c.Id && StatusOf(store, p) == Pending);
    /// <summary>The positive balance not taken by a pending payment.</summary>
    private static decimal Available(Store store, CustomerRecord c) => Math.Max(c.PositiveBalance - PendingPayments(store, c).Sum(p => p.PositiveBalance), 0);

    /// <summary>The caller's invoices with a balance, by due date; those in a pending payment are blocked.</summary>
    private static CustomerInvoicePaymentDetailCollectionResponseDTO Invoices(Call call, CustomerRecord c)
    {
        var store = call.Store;
        if (!OwnIdentification(call.Read<OpenInvoiceCustomerRequestDTO>().Identification, c))
            return Failed<CustomerInvoicePaymentDetailCollectionResponseDTO>("CUSTOMER_NOT_ALLOWED", NotYours);
        var blocked = PendingPayments(store, c).SelectMany(p => p.Invoices.Keys).ToHashSet();
        var seller = SellerOf(store, c);
        return new CustomerInvoicePaymentDetailCollectionResponseDTO
        {
            Successful = true,
            EntityCollection = store.Data.Invoices.Where(i => i.CustomerId == c.Id && i.Balance > 0).OrderBy(i => i.DueDate).Select(i => new CustomerInvoicePaymentDetailDTO
            {
                Id = i.Id, Document = i.Number.Split('-')[0], Identification = c.DocumentNumber, ReferenceCode = c.Code, Invoice = i.Number, InvoiceDate = i.IssueDate,
                InvoiceAmount = i.Amount, InvoiceBalance = i.Balance, InvoicePaid = i.Balance, InvoiceBalanceFormatted = Money(i.Balance), InvoiceDatedue = i.DueDate,
                TermDays = (i.DueDate.Date - i.IssueDate.Date).Days, DateDays = (DateTime.Today - i.IssueDate.Date).Days, ExpireDays = (DateTime.Today - i.DueDate.Date).Days,
                AdvisorCode = seller?.Code, AdvisorName = seller?.Name, InvoiceBlocked = blocked.Contains(i.Id),
                PaymentStatusMassage = blocked.Contains(i.Id) ? "Pago en validación" : i.DueDate.Date < DateTime.Today ? "Vencida" : $"Vence el {Day(i.DueDate)}"
            }).ToList()
        };
    }

    private static PositiveBalanceReponseDTO Balance(Call call, CustomerRecord c)
    {
        if (!OwnIdentification(call.Read<PositiveBalanceByCustomerRequestDTO>().Identification, c))
            return Failed<PositiveBalanceReponseDTO>("CUSTOMER_NOT_ALLOWED", NotYours);
        var amount = Available(call.Store, c);
        return new PositiveBalanceReponseDTO { Successful = true, CustomerId = c.Id.ToString(), Amount = amount, AmountFormatted = Money(amount) };
    }

    private static string Numbers(Store store, InvoicePaymentRecord p) =>
        string.Join(", ", p.Invoices.Keys.Select(id => store.Data.Invoices.FirstOrDefault(i => i.Id == id)?.Number));
    private static decimal Total(InvoicePaymentRecord p) => p.Invoices.Values.Sum() - p.PositiveBalance;
    private static string StatusText(Store store, InvoicePaymentRecord p) => StatusOf(store, p) switch
    {
        Approved => $"Tu pago de {Money(Total(p))} de las facturas {Numbers(store, p)} fue aprobado.",
        Pending => $"Tu pago de {Money(Total(p))} de las facturas {Numbers(store, p)} está pendiente de confirmación.",
        _ => $"El pago de las facturas {Numbers(store, p)} no se completó; puedes intentarlo de nuevo."
    };

    private static CustomerInvoicePaymentHeaderDTO Header(Call call, CustomerRecord c, InvoicePaymentRecord p) => new()
    {
        Id = p.Id, BusinessName = c.BusinessName, TotalPaymentValue = Total(p), PaymentStatus = StatusOf(call.Store, p), PaymentStatusMessage = StatusText(call.Store, p),
        PaymentDate = p.Created, Url = $"{call.BaseUrl}/gateway/invoices/pay/{p.Id}",
        CustomerInvoicePaymentDetail = p.Invoices.Select(l => new CustomerInvoicePaymentDetailDTO
        {
            Id = l.Key, CustomerInvoicePaymentHeaderId = p.Id, Invoice = call.Store.Data.Invoices.FirstOrDefault(i => i.Id == l.Key)?.Number, InvoicePaid = l.Value
        }).ToList()
    };

    /// <summary>
    /// Starts paying the chosen invoices (each one of the caller's, with a balance, not in a pending payment, paying more
    /// than 0 and no more than its balance), using up to the positive balance sent. What is left is paid on this server's
    /// payment page (InvoicePaymentMessage = its URL); when the positive balance covers it all the payment is approved now.
    /// </summary>
    private static CustomerInvoicePaymentHeaderSaveChangesResponseDTO PayBill(Call call, CustomerRecord c)
    {
        var store = call.Store;
        var request = call.Read<CustomerInvoicePaymentHeaderSaveChangesRequestDTO>();
        var lines = request.Entity?.CustomerInvoicePaymentDetail ?? [];
        if (lines.Count == 0) return Failed<CustomerInvoicePaymentHeaderSaveChangesResponseDTO>("INVOICE_REQUIRED", "Selecciona al menos una factura.");
        var blocked = PendingPayments(store, c).SelectMany(p => p.Invoices.Keys).ToHashSet();
        var chosen = new Dictionary<Guid, decimal>();
        foreach (var line in lines)
        {
            var invoice = store.Data.Invoices.FirstOrDefault(i => i.CustomerId == c.Id && i.Id == line.Id && i.Balance > 0);
            var error = invoice is null ? ("INVOICE_NOT_PAYABLE", $"La factura {line.Invoice} no está pendiente de pago.")
                : blocked.Contains(invoice.Id) ? ("INVOICE_PAYMENT_IN_PROGRESS", $"La factura {invoice.Number} ya tiene un pago en validación.")
                : line.InvoicePaid <= 0 || line.InvoicePaid > invoice.Balance ? ("INVALID_AMOUNT", $"El valor a pagar de la factura {invoice.Number} debe ser mayor a 0 y no superar su saldo de {Money(invoice.Balance)}.")
                : default;
            if (error.Item1 is not null) return Failed<CustomerInvoicePaymentHeaderSaveChangesResponseDTO>(error.Item1, error.Item2);
            chosen[invoice!.Id] = line.InvoicePaid;
        }
        var payment = new InvoicePaymentRecord
        {
            Id = Guid.NewGuid(), CustomerId = c.Id, Created = DateTime.Now, Invoices = chosen, ReturnUrl = request.SuccessUrl,
            PositiveBalance = Math.Min(Math.Clamp(request.PositiveBalance, 0, Available(store, c)), chosen.Values.Sum())
        };
        store.Data.InvoicePayments.Add(payment);
        if (Total(payment) == 0) Approve(store, payment);
        var message = Total(payment) == 0 ? $"Pagamos las facturas {Numbers(store, payment)} con tu saldo a favor de {Money(payment.PositiveBalance)}."
            : $"Paga {Money(Total(payment))} en la página de pagos.";
        return new CustomerInvoicePaymentHeaderSaveChangesResponseDTO
        {
            Successful = true, Message = message, UserMessage = message, Entity = Header(call, c, payment), InvoicePaymentStatus = payment.Status,
            InvoicePaymentStatusMessage = StatusText(store, payment), InvoicePaymentMessage = payment.Status == Pending ? Header(call, c, payment).Url : null
        };
    }

    /// <summary>Approves a payment: the invoices' balances go down, the positive balance used is spent and each invoice's payment enters the history.</summary>
    private static void Approve(Store store, InvoicePaymentRecord p)
    {
        var voucher = "RC-" + (store.Data.Payments.Select(x => int.TryParse(x.Voucher.Replace("RC-", ""), out var n) ? n : 0).DefaultIfEmpty(20000).Max() + 1);
        foreach (var (id, amount) in p.Invoices)
        {
            if (store.Data.Invoices.FirstOrDefault(i => i.Id == id) is not { } invoice) continue;
            invoice.Balance = Math.Max(invoice.Balance - amount, 0);
            store.Data.Payments.Add(new PaymentRecord { CustomerId = p.CustomerId, Invoice = invoice.Number, InvoiceDate = invoice.IssueDate, Amount = amount, Date = DateTime.Now, Voucher = voucher });
        }
        if (store.Data.Customers.FirstOrDefault(x => x.Id == p.CustomerId) is { } customer) customer.PositiveBalance -= p.PositiveBalance;
        p.Status = Approved;
    }

    /// <summary>The payment page: a pending payment is approved (the stand-in's gateway always pays) and the page links back to the app's answer URL.</summary>
    private static string PayPage(Store store, Guid id)
    {
        var payment = store.Data.InvoicePayments.FirstOrDefault(p => p.Id == id);
        if (payment is null) return "<h1>Pago no encontrado</h1><p>El enlace de pago no existe.</p>";
        var paidNow = StatusOf(store, payment) == Pending;
        if (paidNow) Approve(store, payment);
        var back = string.IsNullOrEmpty(payment.ReturnUrl) ? "" : $"<p><a id=\"volver\" href=\"{Enc(payment.ReturnUrl)}\">Volver a TalvoDex</a></p>";
        var title = StatusOf(store, payment) switch { Approved when paidNow => "Pago aprobado", Approved => "Este pago ya fue aprobado", _ => "Pago vencido" };
        return $"<h1>{title}</h1><p>{Enc(StatusText(store, payment))}</p>{back}";
    }

    private static CustomerInvoicePaymentHeaderResponseDTO PaymentStatus(Call call, CustomerRecord c)
    {
        var id = call.Read<CustomerInvoicePaymentHeaderSaveChangesRequestDTO>().Entity?.Id;
        if (call.Store.Data.InvoicePayments.FirstOrDefault(p => p.Id == id && p.CustomerId == c.Id) is not { } payment)
            return Failed<CustomerInvoicePaymentHeaderResponseDTO>("PAYMENT_NOT_FOUND", "No encontramos ese pago.");
        var status = StatusOf(call.Store, payment);
        var text = StatusText(call.Store, payment);
        return new CustomerInvoicePaymentHeaderResponseDTO
        {
            Successful = true, Message = text, UserMessage = text, Entity = Header(call, c, payment), SuccessfulPayment = status == Approved, PendingPayment = status == Pending
        };
    }

    // ---- payment history ----------------------------------------------------------------

    /// <summary>The caller's payments between StartDate and FinalDate (whole days; an unset date does not limit), newest first.</summary>
    private static CustomerPaymentHistoryCollectionResponseDTO History(Call call, CustomerRecord c)
    {
        var request = call.Read<CustomerPaymentHistoryRequestDTO>();
        var (from, to) = (request.StartDate == default ? DateTime.MinValue : request.StartDate.Date, request.FinalDate == default ? DateTime.MaxValue : request.FinalDate.Date);
        if (!OwnIdentification(request.Identification, c)) return Failed<CustomerPaymentHistoryCollectionResponseDTO>("CUSTOMER_NOT_ALLOWED", NotYours);
        if (from > to) return Failed<CustomerPaymentHistoryCollectionResponseDTO>("INVALID_DATE_RANGE", "La fecha inicial no puede ser posterior a la final.");
        var own = call.Store.Data.Payments.Where(p => p.CustomerId == c.Id).ToList();
        var found = own.Where(p => p.Date.Date >= from && p.Date.Date <= to).OrderByDescending(p => p.Date).ToList();
        return new CustomerPaymentHistoryCollectionResponseDTO
        {
            Successful = true, DateFirstRecord = own.Count == 0 ? null : own.Min(p => p.Date),
            InformativeMessage = found.Count == 0 ? "No encontramos pagos en esas fechas." : $"{found.Count} pagos por {Money(found.Sum(p => p.Amount))}.",
            EntityCollection = found.Select(p => new CustomerPaymentHistoryDTO
            {
                Identification = c.DocumentNumber, CustomerAccount = c.Code, InvoiceId = p.Invoice, DocumentNum = p.Invoice, InvoiceVoucher = p.Invoice, InvoiceDate = p.InvoiceDate,
                PaymentAmount = p.Amount, PaymentAmountFormatted = Money(p.Amount), PaymentDate = p.Date, PaymentVoucher = p.Voucher
            }).ToList()
        };
    }

    // ---- verification codes ----------------------------------------------------------

    /// <summary>
    /// Sends a code to the user's registered e-mail and mobile (Store.IssueVerification → Store.Send) under a new RegId,
    /// which VerificationCode.ValidateVerificationCode checks. Send (the resend) takes the contact data sent back, which
    /// must be the registered ones. The answer never carries the code.
    /// </summary>
    private static SendCodeResponseDTO SendCode(Call call, Session session, UserRecord user, bool registered)
    {
        var sent = call.Read<SendCodeRequestDTO>().Parameters ?? new SendCodeDTO();
        if (!registered && (!string.IsNullOrEmpty(sent.Email) && !sent.Email.Equals(user.Email, StringComparison.OrdinalIgnoreCase)
                            || !string.IsNullOrEmpty(sent.Phone) && sent.Phone != user.PhoneNumber))
            return Failed<SendCodeResponseDTO>("CONTACT_NOT_REGISTERED", "Solo enviamos códigos a tu correo y celular registrados.");
        var to = string.Join(" y ", new[] { SecurityOperations.MaskedEmail(user), SecurityOperations.MaskedPhone(user) }.Where(t => t.Length > 0));
        return new SendCodeResponseDTO
        {
            Successful = true, Message = $"Enviamos un código a {to}.", UserMessage = $"Enviamos un código a {to}.",
            Entity = new SendCodeDTO { RegId = call.Store.IssueVerification(user, VerificationStatus.Involved), UserId = user.Id, Email = user.Email, Phone = user.PhoneNumber, Method = sent.Method, Status = VerificationStatus.Sent, SystemDefId = session.SystemDefId }
        };
    }

    private static bool Verified(Call call) => call.TokenId is { } token && call.Store.VerifiedSessions.TryGetValue(token, out var until) && until > DateTime.UtcNow;

    // ---- account statement and business certificate -------------------------------------

    /// <summary>
    /// Get: the last statement or certificate built for the caller (none yet → *_NOT_FOUND). Generate: builds a new PDF,
    /// only for a session that validated a code (else VERIFICATION_REQUIRED), and mails its link when SendMail.
    /// </summary>
    private static (FileRecord? File, string? Url, (string Code, string Text)? Error) BuildOrFind(Call call, UserRecord user, CustomerRecord c, string kind, string? identification, bool generate, bool sendMail,
        Func<(string Title, List<string> Lines)> content)
    {
        var label = kind == Statement ? "estado de cuenta" : "certificado comercial";
        if (!OwnIdentification(identification, c)) return (null, null, ("CUSTOMER_NOT_ALLOWED", NotYours));
        if (!generate)
        {
            var last = call.Store.Files.Values.Where(f => f.CustomerId == c.Id && f.Kind == kind).MaxBy(f => f.Created);
            return last is null ? (null, null, (kind.ToUpperInvariant() + "_NOT_FOUND", $"Aún no has generado tu {label}.")) : (last, FileUrl(call, last), null);
        }
        if (!Verified(call)) return (null, null, ("VERIFICATION_REQUIRED", $"Valida el código que te enviamos para ver tu {label}."));
        var (title, lines) = content();
        var name = $"{(kind == Statement ? "EstadoDeCuenta" : "CertificadoComercial")}-{c.Code}-{DateTime.Now:yyyyMMddHHmmss}.pdf";
        var (file, url) = Keep(call, c, kind, name, "application/pdf", Pdf(title, lines));
        if (sendMail) call.Store.Send(user, $"Te enviamos tu {label} ({name}): {url}");
        return (file, url, null);
    }

    private static CustomerAccountStatementResponseDTO StatementAnswer(Call call, UserRecord user, CustomerRecord c, bool generate)
    {
        var request = call.Read<CustomerAccountStatementRequestDTO>();
        var entity = StatementOf(call.Store, user, c);
        var (file, url, error) = BuildOrFind(call, user, c, Statement, request.Identification, generate, request.SendMail, () => StatementLines(call.Store, c, entity));
        if (error is { } e) return Failed<CustomerAccountStatementResponseDTO>(e.Code, e.Text);
        entity.Url = url;
        return new CustomerAccountStatementResponseDTO
        {
            Successful = true, Entity = entity, Url = url, FileName = file!.FileName, FileType = "pdf", CreatedAt = file.Created, Email = user.Email
        };
    }

    /// <summary>The statement's figures: the invoices with a balance by age of their due date, the quota and the advisor.</summary>
    private static CustomerAccountStatementDTO StatementOf(Store store, UserRecord user, CustomerRecord c)
    {
        var open = store.Data.Invoices.Where(i => i.CustomerId == c.Id && i.Balance > 0).ToList();
        decimal Aged(int from, int to) => open.Where(i => (DateTime.Today - i.DueDate.Date).Days is var d && d >= from && d <= to).Sum(i => i.Balance);
        var seller = SellerOf(store, c);
        var address = store.Data.Addresses.FirstOrDefault(a => a.CustomerId == c.Id && a.IsDefault);
        return new CustomerAccountStatementDTO
        {
            CompanyName = store.Setting("CompanyName"), CompanyCoRegNum = store.Setting("CompanyNit"), CompanyAddress = store.Setting("CompanyAddress"),
            CompanyPhone = store.Setting("ContactSupportMobileNumber"), AccountNum = c.Code, Name = c.BusinessName, DocumentType = c.DocumentType,
            IdentificationNumber = c.DocumentNumber, Address = address?.Street, Phone = user.PhoneNumber, AssignedCredit = c.CreditLimit, AdvisorName = seller?.Name,
            Balance01Header = "Por vencer", Balance01 = Aged(int.MinValue, 0), Balance02Header = "1 a 30 días", Balance02 = Aged(1, 30),
            Balance03Header = "31 a 60 días", Balance03 = Aged(31, 60), Balance04Header = "Más de 60 días", Balance04 = Aged(61, int.MaxValue),
            Total = open.Sum(i => i.Balance), Outdate = Math.Max(open.Select(i => (DateTime.Today - i.DueDate.Date).Days).DefaultIfEmpty(0).Max(), 0)
        };
    }

    private static (string, List<string>) StatementLines(Store store, CustomerRecord c, CustomerAccountStatementDTO s) =>
        ($"{s.CompanyName} - Estado de cuenta",
        [
            $"NIT {s.CompanyCoRegNum} - {s.CompanyAddress} - Tel. {s.CompanyPhone}", $"Corte al {Day(DateTime.Today)}", "",
            $"Cliente: {s.Name} ({s.AccountNum}) - {s.DocumentType} {s.IdentificationNumber}", $"Dirección: {s.Address}  Asesor: {s.AdvisorName}",
            $"Cupo asignado: {Money(s.AssignedCredit)}", "", "Factura        Emisión       Vence          Valor             Saldo",
            .. store.Data.Invoices.Where(i => i.CustomerId == c.Id && i.Balance > 0).OrderBy(i => i.DueDate)
                .Select(i => $"{i.Number,-14} {Day(i.IssueDate)}   {Day(i.DueDate)}   {Money(i.Amount),-16} {Money(i.Balance)}"),
            "", $"{s.Balance01Header}: {Money(s.Balance01)}   {s.Balance02Header}: {Money(s.Balance02)}   {s.Balance03Header}: {Money(s.Balance03)}   {s.Balance04Header}: {Money(s.Balance04)}",
            $"Saldo total: {Money(s.Total)}"
        ]);

    private static CustomerBusinessCertificateResponseDTO CertificateAnswer(Call call, UserRecord user, CustomerRecord c, bool generate)
    {
        var store = call.Store;
        var request = call.Read<CustomerBusinessCertificateRequestDTO>();
        var orders = store.Data.Orders.Where(o => o.CustomerId == c.Id).Select(o => o.Date).Concat(store.Data.ExternalOrders.Where(o => o.CustomerId == c.Id).Select(o => o.Date)).ToList();
        var since = orders.Count == 0 ? "" : $" desde el {Day(orders.Min())}";
        var info = $"{store.Setting("CompanyName")} certifica que {c.BusinessName}, identificado con {c.DocumentType} {c.DocumentNumber}, es su cliente (código {c.Code}){since}, " +
                   $"con {orders.Count} pedidos y un cupo de crédito de {Money(c.CreditLimit)}.";
        var (file, url, error) = BuildOrFind(call, user, c, Certificate, request.Identification, generate, request.SendMail, () => ($"{store.Setting("CompanyName")} - Certificado comercial",
            [$"NIT {store.Setting("CompanyNit")} - {store.Setting("CompanyAddress")}", "", .. Wrap(info, 95), "", $"Se expide a solicitud del interesado el {Day(DateTime.Today)}."]));
        if (error is { } e) return Failed<CustomerBusinessCertificateResponseDTO>(e.Code, e.Text);
        return new CustomerBusinessCertificateResponseDTO
        {
            Successful = true, Entity = new CustomerBusinessCertificateDTO { Identification = c.DocumentNumber }, Url = url, FileName = file!.FileName, FileType = "pdf",
            CreatedAt = file.Created, Email = user.Email, BusinessCertificateInfo = info
        };
    }

    private static IEnumerable<string> Wrap(string text, int width)
    {
        var line = "";
        foreach (var word in text.Split(' '))
        {
            if (line.Length + word.Length >= width) { yield return line; line = ""; }
            line = line.Length == 0 ? word : line + " " + word;
        }
        if (line.Length > 0) yield return line;
    }

    // ---- electronic documents -----------------------------------------------------------

    private static readonly string[] DocumentTypes = Enum.GetValues<ElectronicDocumentEnum>().Select(t => Describe(t)).ToArray();

    /// <summary>The document's CUFE: as DIAN's, a SHA-384 (hex) of its data.</summary>
    private static string Cufe(ElectronicDocumentRecord d, CustomerRecord c) =>
        Convert.ToHexString(SHA384.HashData(Encoding.UTF8.GetBytes($"{d.Number}{d.IssueDate:yyyy-MM-dd}{d.Amount:0.00}{c.DocumentNumber}"))).ToLowerInvariant();

    private static ElectronicDocumentsItemReportDTO DocumentDTO(ElectronicDocumentRecord d, CustomerRecord c) => new()
    {
        Acquirer = c.BusinessName, Cufe = Cufe(d, c), CustomerAccount = c.Code, DocumentNumber = d.Number, DocumentType = d.Type, DocumentAmount = d.Amount,
        DocumentAmountFormat = Money(d.Amount), IssueDate = d.IssueDate, ShippingDate = d.IssueDate, SignatureDate = d.IssueDate, IssueDateFormat = Day(d.IssueDate),
        ShippingDateFormat = Day(d.IssueDate), SignatureDateFormat = Day(d.IssueDate), FilePDF = d.Number + ".pdf", XML = d.Number + ".xml"
    };

    /// <summary>The caller's documents of DocumentType (a description of ElectronicDocumentEnum), narrowed by DocumentNumber (contains) and CustomerAccount.</summary>
    private static ElectronicDocumentsCollectionResponseDTO Documents(Call call, CustomerRecord c)
    {
        var request = call.Read<ElectronicDocumentsRequestDTO>();
        if (!OwnIdentification(request.Identification, c)) return Failed<ElectronicDocumentsCollectionResponseDTO>("CUSTOMER_NOT_ALLOWED", NotYours);
        if (!DocumentTypes.Contains(request.DocumentType?.Trim(), StringComparer.OrdinalIgnoreCase))
            return Failed<ElectronicDocumentsCollectionResponseDTO>("DOCUMENT_TYPE_NOT_FOUND", $"Elige el tipo de documento: {string.Join(", ", DocumentTypes)}.");
        var found = call.Store.Data.ElectronicDocuments.Where(d => d.CustomerId == c.Id && d.Type.Equals(request.DocumentType!.Trim(), StringComparison.OrdinalIgnoreCase)
                && (string.IsNullOrWhiteSpace(request.DocumentNumber) || d.Number.Contains(request.DocumentNumber.Trim(), StringComparison.OrdinalIgnoreCase))
                && (string.IsNullOrWhiteSpace(request.CustomerAccount) || request.CustomerAccount.Trim().Equals(c.Code, StringComparison.OrdinalIgnoreCase)))
            .OrderByDescending(d => d.IssueDate).Select(d => DocumentDTO(d, c)).ToList();
        return found.Count == 0 ? Failed<ElectronicDocumentsCollectionResponseDTO>("DOCUMENTS_NOT_FOUND", $"No encontramos documentos de tipo {request.DocumentType} con esos datos.")
            : new ElectronicDocumentsCollectionResponseDTO { Successful = true, EntityCollection = found, TotalRecords = found.Count };
    }

    /// <summary>One of the caller's documents as a file built here: its PDF (FileType pdf) or its XML (xml).</summary>
    private static ElectronicDocumentsResponseDTO DocumentFile(Call call, CustomerRecord c)
    {
        var request = call.Read<ElectronicDocumentsRequestDTO>();
        var doc = call.Store.Data.ElectronicDocuments.FirstOrDefault(d => d.CustomerId == c.Id && d.Number.Equals(request.DocumentNumber?.Trim(), StringComparison.OrdinalIgnoreCase));
        var type = request.FileType?.Trim().ToLowerInvariant();
        if (!OwnIdentification(request.Identification, c) || doc is null) return Failed<ElectronicDocumentsResponseDTO>("DOCUMENT_NOT_FOUND", "No encontramos ese documento.");
        if (type != Describe(ElectronicDocumentFileTypeEnum.Pdf) && type != Describe(ElectronicDocumentFileTypeEnum.Xml))
            return Failed<ElectronicDocumentsResponseDTO>("FILE_TYPE_NOT_FOUND", "El documento se entrega en PDF o XML.");
        var item = DocumentDTO(doc, c);
        var reference = doc.Reference is null ? "" : $" (afecta la factura {doc.Reference})";
        var bytes = type == "pdf"
            ? Pdf($"{doc.Type} electrónica {doc.Number}", [$"Emisor: {call.Store.Setting("CompanyName")} - NIT {call.Store.Setting("CompanyNit")}", $"Adquiriente: {c.BusinessName} - {c.DocumentType} {c.DocumentNumber} ({c.Code})",
                $"Fecha de emisión: {item.IssueDateFormat}{reference}", $"Valor total: {item.DocumentAmountFormat}", "CUFE:", item.Cufe[..48], item.Cufe[48..]])
            : Encoding.UTF8.GetBytes($"<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<Documento tipo=\"{Enc(doc.Type)}\" numero=\"{doc.Number}\" fecha=\"{doc.IssueDate:yyyy-MM-dd}\" " +
                $"valor=\"{doc.Amount.ToString("0.00", CultureInfo.InvariantCulture)}\" adquiriente=\"{c.DocumentNumber}\" cufe=\"{item.Cufe}\"{(doc.Reference is null ? "" : $" referencia=\"{doc.Reference}\"")} />");
        var (_, url) = Keep(call, c, "document", $"{doc.Number}.{type}", type == "pdf" ? "application/pdf" : "application/xml", bytes);
        return new ElectronicDocumentsResponseDTO { Successful = true, Entity = item, Url = url };
    }

    // ---- sales advisors -------------------------------------------------------------------

    private static CustomerActiveInformationResponseDTO Sellers(Call call, CustomerRecord c)
    {
        if (!OwnCustomer(call.Read<CustomerInformationSellerRelatedRequestDTO>().CustomerId, c))
            return Failed<CustomerActiveInformationResponseDTO>("CUSTOMER_NOT_ALLOWED", NotYours);
        return new CustomerActiveInformationResponseDTO
        {
            Successful = true,
            Entity = new CustomerActiveInformationDTO
            {
                RelatedSellers = call.Store.Data.Sellers.Where(s => s.CustomerId == c.Id).Select(s => new CustomerInformationSellerRelatedDTO
                {
                    ReferenceCode = s.Code, SellerId = s.Id, SellerName = s.Name, PhoneNumber = s.PhoneNumber, Periodicity = s.Periodicity, VisitDay = s.VisitDay,
                    CustomerAddressReferenceCode = call.Store.Address(s.AddressId)?.ReferenceCode
                }).ToList()
            }
        };
    }

    /// <summary>Rating.Save for a seller (EntityType Seller, EntityId one of the caller's advisors): 1 to 5 with a comment; a new rating replaces the last.</summary>
    internal static RatingSaveResponseDTO RateSeller(Store store, CustomerRecord c, RatingSaveDTO rating)
    {
        if (store.Data.Sellers.FirstOrDefault(s => s.CustomerId == c.Id && s.Id == rating.EntityId) is not { } seller)
            return Failed<RatingSaveResponseDTO>("SELLER_NOT_FOUND", "No encontramos ese asesor entre los tuyos.");
        if (rating.Score is < 1 or > 5 || string.IsNullOrWhiteSpace(rating.Comment))
            return Failed<RatingSaveResponseDTO>("RATING_INVALID", "Califica de 1 a 5 estrellas y cuéntanos cómo te fue.");
        (seller.RatingScore, seller.RatingComment) = (rating.Score, rating.Comment.Trim());
        var message = $"¡Gracias! Guardamos tu calificación de {seller.Name}.";
        return new RatingSaveResponseDTO { Successful = true, Message = message, UserMessage = message, Entity = rating };
    }

    // ---- tips -------------------------------------------------------------------------------

    private static ContentBySupplierCardDTO Card(Call call, ContentRecord t) => new()
    {
        Id = t.Id, Title = t.Title, Description = t.Description, ThumbImageUrl = t.Image, AllowDownload = t.AllowDownload, ShowInMyAccount = true,
        ContentType = Enum.Parse<ContentType>(t.Type).ToString(),
        DocumentUrl = t.Type switch { "Text" => $"{call.BaseUrl}/content/{t.Id}.html", "Document" => $"{call.BaseUrl}/content/{t.Id}.pdf", _ => t.Url }
    };

    /// <summary>The tips shown at the branch office, all (category null) or those of a category and its sub-categories.</summary>
    private static Reply Contents(Call call, Guid? categoryId, Guid branchOfficeId)
    {
        var data = call.Store.Data;
        if (categoryId is { } id && data.ContentCategories.All(k => k.Id != id))
            return new Reply(Failed<ContentBySupplierActivesCollectionResponseDTO>("CONTENT_CATEGORY_NOT_FOUND", "No encontramos esa categoría de contenidos."));
        var categories = categoryId is { } parent ? data.ContentCategories.Where(k => k.Id == parent || k.ParentId == parent).Select(k => k.Id).ToHashSet() : null;
        return new Reply(new ContentBySupplierActivesCollectionResponseDTO
        {
            Successful = true,
            EntityCollection = data.Contents.Where(t => (categories is null || categories.Contains(t.CategoryId))
                    && (branchOfficeId == Guid.Empty || t.BranchOfficeIds.Count == 0 || t.BranchOfficeIds.Contains(branchOfficeId)))
                .OrderBy(t => data.ContentCategories.FirstOrDefault(k => k.Id == t.CategoryId)?.Sort).ThenBy(t => t.Title).Select(t => Card(call, t)).ToList()
        });
    }

    private static Reply SubCategories(Call call)
    {
        var parent = call.Read<ContentBySupplierSubCategoriesClassificationRequestDTO>().ContentBySupplierCategoryId;
        var data = call.Store.Data;
        if (data.ContentCategories.All(k => k.Id != parent))
            return new Reply(Failed<ContentBySupplierSubCategoriesClassificationCollectionResponseDTO>("CONTENT_CATEGORY_NOT_FOUND", "No encontramos esa categoría de contenidos."));
        return new Reply(new ContentBySupplierSubCategoriesClassificationCollectionResponseDTO
        {
            Successful = true,
            EntityCollection = data.ContentCategories.Where(k => k.ParentId == parent).OrderBy(k => k.Sort).Select(k => new ContentBySupplierSubCategoriesClassificationDTO
            {
                Id = k.Id, Name = k.Name, FatherId = parent, Sort = k.Sort, ImageFullPath = k.Image, DisplayNameMobile = true, DisplayNameWeb = true
            }).ToList()
        });
    }

    /// <summary>A user's rating (1 to 5) of a tip; a new one replaces the user's last.</summary>
    private static ContentBySupplierRatingSaveChangesResponseDTO RateContent(Call call, UserRecord user)
    {
        var rating = call.Read<ContentBySupplierRatingSaveChangesRequestDTO>().Entity ?? new ContentBySupplierRatingDTO();
        if (call.Store.Data.Contents.All(t => t.Id != rating.ContentBySupplierId)) return Failed<ContentBySupplierRatingSaveChangesResponseDTO>("CONTENT_NOT_FOUND", "No encontramos ese contenido.");
        if (rating.Rating is < 1 or > 5) return Failed<ContentBySupplierRatingSaveChangesResponseDTO>("RATING_INVALID", "Califica de 1 a 5 estrellas.");
        call.Store.Data.ContentUses.RemoveAll(u => u.UserId == user.Id && u.ContentId == rating.ContentBySupplierId && u.Rating is not null);
        var use = new ContentUseRecord { Id = Guid.NewGuid(), ContentId = rating.ContentBySupplierId, UserId = user.Id, Rating = rating.Rating, Date = DateTime.Now };
        call.Store.Data.ContentUses.Add(use);
        rating.Id = use.Id;
        return new ContentBySupplierRatingSaveChangesResponseDTO { Successful = true, Message = "Gracias por tu calificación.", Entity = rating };
    }

    /// <summary>Records a user's download of a tip that may be downloaded.</summary>
    private static ContentBySupplierDownloadSaveChangesResponseDTO Download(Call call, UserRecord user)
    {
        var download = call.Read<ContentBySupplierDownloadSaveChangesRequestDTO>().Entity ?? new ContentBySupplierDownloadDTO();
        var tip = call.Store.Data.Contents.FirstOrDefault(t => t.Id == download.ContentBySupplierId);
        if (tip is null) return Failed<ContentBySupplierDownloadSaveChangesResponseDTO>("CONTENT_NOT_FOUND", "No encontramos ese contenido.");
        if (!tip.AllowDownload) return Failed<ContentBySupplierDownloadSaveChangesResponseDTO>("DOWNLOAD_NOT_ALLOWED", "Este contenido no se puede descargar.");
        var use = new ContentUseRecord { Id = Guid.NewGuid(), ContentId = tip.Id, UserId = user.Id, Date = DateTime.Now };
        call.Store.Data.ContentUses.Add(use);
        download.Id = use.Id;
        return new ContentBySupplierDownloadSaveChangesResponseDTO { Successful = true, Entity = download };
    }

    // ---- partner sites ----------------------------------------------------------------------

    /// <summary>The partner's URL for the caller: its UrlFormat with the customer's code, a new token and the address's code (one of the caller's; none sent = the main one).</summary>
    private static (string? Url, (string Code, string Text)? Error) AllianceUrl(Store store, AllianceRecord? alliance, CustomerRecord c, Guid addressId)
    {
        if (alliance is null) return (null, ("ALLIANCE_NOT_FOUND", "Este aliado no está disponible."));
        var address = store.Data.Addresses.FirstOrDefault(a => a.CustomerId == c.Id && (addressId == Guid.Empty ? a.IsDefault : a.Id == addressId));
        if (address is null) return (null, ("ADDRESS_NOT_FOUND", "La dirección no existe o no es tuya."));
        return (string.Format(alliance.UrlFormat, Uri.EscapeDataString(c.Code), Store.NewSecret(16), Uri.EscapeDataString(address.ReferenceCode)), null);
    }

    // ---- notifications -----------------------------------------------------------------------

    private static IEnumerable<NotificationRecord> ActiveNotifications(Store store, CustomerRecord c) =>
        store.Data.Notifications.Where(n => n.CustomerId == c.Id && (n.ExpiresOn is null || n.ExpiresOn >= DateTime.Now));

    private static NotificationsByCustomerDTO NotificationDTO(NotificationRecord n, bool content) => new()
    {
        Id = n.Id, CustomerId = n.CustomerId, Type = n.Type, IsReaded = n.Read, ReferencedDate = n.Date, Extra1 = n.Title, Extra2 = n.Summary, ExpiresOn = n.ExpiresOn,
        Content = content ? n.Html.CompressToByteArray(CompressionType.Gzip) : null!
    };

    private static NotificationsByCustomerCollectionFullInfoResponseDTO Notifications(Call call, CustomerRecord c) =>
        OwnCustomer(call.Read<NotificationsByCustomerInformationRequestDTO>().CustomerId, c)
            ? new() { Successful = true, EntityCollection = ActiveNotifications(call.Store, c).OrderByDescending(n => n.Date).Select(n => NotificationDTO(n, false)).ToList() }
            : Failed<NotificationsByCustomerCollectionFullInfoResponseDTO>("CUSTOMER_NOT_ALLOWED", NotYours);

    /// <summary>One of the caller's notifications with its HTML (compressed as the app's DeCompress reads it); it is then read.</summary>
    private static NotificationsByCustomerResponseDTO Notification(Call call, CustomerRecord c)
    {
        var id = call.Read<NotificationsByCustomerInformationRequestDTO>().NotificationByCustomerId;
        if (ActiveNotifications(call.Store, c).FirstOrDefault(n => n.Id == id) is not { } notification)
            return Failed<NotificationsByCustomerResponseDTO>("NOTIFICATION_NOT_FOUND", "No encontramos esa notificación.");
        notification.Read = true;
        return new NotificationsByCustomerResponseDTO { Successful = true, Entity = NotificationDTO(notification, true) };
    }
}
