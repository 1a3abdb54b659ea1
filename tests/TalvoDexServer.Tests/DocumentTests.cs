// Tests of the TalvoDex backend stand-in for this project (not the real backend): the rules the app's account-statement
// and invoice views branch on, each on a server of its own (HTTP on a free loopback port, its own Store and outbox).
using System.Text;
using System.Text.RegularExpressions;
using Evmeria.Core.Api;
using Evmeria.Core.Api.Helpers;
using Evmeria.Core.Extensions;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using TalvoDex.Core.DTO;
using TalvoDex.Core.DTO.Enums;
using UglyToad.PdfPig;
using Xunit;
using Names = Evmeria.Core.Shared.OperationNames.Security;
using Ops = TalvoDex.Core.Shared.OperationNames;

namespace TalvoDexServer.Tests;

public class DocumentTests : IAsyncLifetime
{
    private WebApplication _app = null!;
    private HttpClient _http = null!;
    private Token? _token;
    private readonly string _outbox = Path.GetTempFileName();
    private Store Store => _app.Services.GetRequiredService<Store>();

    public async Task InitializeAsync()
    {
        _app = StandInServer.Build(["--urls", "http://127.0.0.1:0", "--OutboxFile", _outbox]);
        await _app.StartAsync();
        _http = new HttpClient { BaseAddress = new Uri(_app.Urls.First()) };
        var login = new LoginRequest { Username = "cliente@talvodex.co", Password = "TalvoDex2026!", SystemDefId = Store.Data.SystemDefs[0].Id };
        _token = new Token((await CallAsync<LoginResponse>(Names.Authenticate, login)).Account.Token.Id);
    }

    public async Task DisposeAsync()
    {
        _http.Dispose();
        await _app.DisposeAsync();
        File.Delete(_outbox);
    }

    private async Task<T> CallAsync<T>(string operation, object payload) where T : class
    {
        var body = new StringContent(ApiHelper.GetNewApiRequest(operation, payload, _token).ToJSON(), Encoding.UTF8, "application/json");
        return (await (await _http.PostAsync("/talvodex/api/v1/Operation", body)).Content.ReadAsStringAsync()).FromJSON<Response<T>>().Data.Payload;
    }

    [Fact]
    public async Task TheStatementPdf_IsRefusedWithAWrongCode_AndGivenWithTheRightOne()
    {
        var generate = new CustomerAccountStatementRequestDTO { Identification = "52123456", Email = "cliente@talvodex.co", SendMail = true };
        var sent = (await CallAsync<SendCodeResponseDTO>(Ops.SendVerificationCode.SendToRegisteredData, new SendCodeRequestDTO())).Entity;
        var code = Regex.Match(Store.Outbox.Last(), @"(\d{6})$").Value;

        sent.CodeValid = ((int.Parse(code) + 1) % 1_000_000).ToString("D6");
        var wrong = await CallAsync<SendCodeDTO>(Ops.VerificationCode.ValidateVerificationCode, sent);
        var refused = await CallAsync<CustomerAccountStatementResponseDTO>(Ops.CustomerAccountStatement.GenerateAccountStatementPdf, generate);
        sent.CodeValid = code;
        var right = await CallAsync<SendCodeDTO>(Ops.VerificationCode.ValidateVerificationCode, sent);
        var given = await CallAsync<CustomerAccountStatementResponseDTO>(Ops.CustomerAccountStatement.GenerateAccountStatementPdf, generate);

        Assert.Equal((VerificationStatus.Failure, false, "VERIFICATION_REQUIRED"), (wrong.Status, refused.Successful, refused.ErrorCode));
        Assert.Equal((VerificationStatus.Involved, true), (right.Status, given.Successful));
        var pdf = await _http.GetByteArrayAsync(given.Url);
        Assert.Equal("%PDF", Encoding.ASCII.GetString(pdf, 0, 4));
        using var document = PdfDocument.Open(pdf);
        Assert.Contains("Estado de cuenta", document.GetPage(1).Text);
        Assert.Contains("C-1001", document.GetPage(1).Text);
    }

    [Fact]
    public async Task APaidInvoice_LeavesThePendingList()
    {
        async Task<ICollection<TalvoDex.Core.DTO.Entity.CustomerInvoicePaymentDetailDTO>> PendingAsync() =>
            (await CallAsync<CustomerInvoicePaymentDetailCollectionResponseDTO>(Ops.CustomerInvoicePaymentDetail.GetAllCustomerInvoiceByIdentification,
                new OpenInvoiceCustomerRequestDTO { Identification = "52123456" })).EntityCollection;
        var invoice = (await PendingAsync()).Single(i => i.Invoice == "FE-45210");

        var payment = await CallAsync<CustomerInvoicePaymentHeaderSaveChangesResponseDTO>(Ops.CustomerInvoicePaymentHeader.PayBill,
            new CustomerInvoicePaymentHeaderSaveChangesRequestDTO { Entity = new() { CustomerInvoicePaymentDetail = [invoice] } });
        var page = await _http.GetStringAsync(payment.InvoicePaymentMessage);
        var status = await CallAsync<CustomerInvoicePaymentHeaderResponseDTO>(Ops.CustomerInvoicePaymentHeader.GetPaymentStatusMessageByCustomerInvoicePaymentHeader,
            new CustomerInvoicePaymentHeaderSaveChangesRequestDTO { Entity = new() { Id = payment.Entity.Id } });

        Assert.Contains("Pago aprobado", page);
        Assert.True(status.SuccessfulPayment, status.UserMessage);
        Assert.DoesNotContain(await PendingAsync(), i => i.Invoice == "FE-45210");
    }
}
