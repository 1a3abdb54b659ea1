/*
 * UI jobs that drive the app through text commands such as show, pick, tap, type, browse and back.
 * RunAsync returns what the host printed, and the tests assert on that text. Most jobs log in as
 * the demo customer and reach a page, often through OpenJallenoOptionAsync. Some jobs change data
 * that others read. Paying FE-45120 removes it from the invoice list, and the history may then
 * list that payment first.
 */
using TalvoDex.Mobile.Host;
using Xunit;

namespace TalvoDex.Mobile.App.Tests;

public partial class AppJobsTests
{
    [Fact]
    public async Task PayInvoices_PaysASelectedInvoiceOnThePaymentPage_ShowsTheStatus_AndThePaidInvoiceLeavesTheList()
    {
        // Sub-option 0 opens the invoice list. FE-45120 appears there with two dates and a balance
        // of $ 37.247, where the dot separates thousands.
        await OpenJallenoOptionAsync(0, "MyInvoicesView");
        Assert.Contains("FE-45120 20/11/2026 20/12/2026 $ 37.247", await RunAsync("show"));
        await RunAsync("pick uxInvoicesRadListView 0");
        Assert.Contains("$ 12.500", await RunAsync("tap uxRadButton"));
        // 37247 is FE-45120's whole balance, typed without separators.
        await RunAsync("type uxPaymentValueRadEntry 37247");
        await RunAsync("tap ProcessToPaymentCommand");
        var page = await RunAsync("tap Aceptar");
        Assert.Matches(@"\[web\] #uxPaymentWebView http://127\.0\.0\.1:\d+/gateway/invoices/pay/", page);
        var paid = await RunAsync("browse uxPaymentWebView");
        // The printed page is passed as the failure message so a failing run shows what the
        // gateway returned.
        Assert.True(paid.Contains("aprobado", StringComparison.OrdinalIgnoreCase), paid);
        await RunAsync("tap Ok");
        await WaitForPageAsync("MyInvoicesView");
        var left = await RunAsync("show");
        // The other invoice stays listed while the paid one is gone.
        Assert.True(left.Contains("FE-45133") && !left.Contains("FE-45120"), left);
    }

    [Fact]
    public async Task PaymentHistory_ListsThePayments()
    {
        var history = await OpenJallenoOptionAsync(1, "PaymentHistoryView");
        // An invoice paid by another test may come first.
        Assert.Matches(@"\d+ pagos por \$ [\d.]+\.", history);
        // Rows are joined by " | " in the order shown: receipt, date, invoice and amount.
        Assert.Contains("RC-20871 01/12/2026 FE-45133 $ 40.000 | RC-20544 18/11/2026 FE-44610 $ 61.300", history);
    }

    /// <summary>
    /// Each case gives the sub-option index, the page it opens and the text of the button that
    /// starts the request.
    /// </summary>
    [Theory]
    [InlineData(3, "AccountStatusView", "Generar estado de cuenta")]
    [InlineData(2, "CommercialCertificateView", "Generar certificado")]
    public async Task StatementAndCertificate_RefuseAWrongCode_AndTheSentCodeOpensThePdf(int option, string page, string generate)
    {
        await OpenJallenoOptionAsync(option, page);
        await RunAsync("tap " + generate);
        await RunAsync("tap uxSendByMailButton");
        // 000000 is expected to be refused. The check after the dialog confirms the PDF viewer did
        // not open.
        await RunAsync("type uxValidationCodeEntry 000000");
        Assert.Contains("El código que ingresaste es incorrecto", await RunAsync("tap uxVerifyButton"));
        await RunAsync("tap Ok");
        Assert.NotEqual("PdfViewerView", HostBridge.CurrentPage?.GetType().Name);
        // The code typed now comes from Sent, given the customer's address prefix and a six-digit
        // pattern.
        await RunAsync("type uxValidationCodeEntry " + Sent("cliente@", @"\b\d{6}\b"));
        Assert.Contains("El código se ha validado satisfactoriamente.", await RunAsync("tap uxVerifyButton"));
        await RunAsync("tap Ok");
        await WaitForPageAsync("PdfViewerView");
        // The viewer line gives a byte count, and the content starts with the %PDF header.
        Assert.Matches(@"\[pdf\] #pdfViewer \d+ bytes %PDF", await RunAsync("show"));
        await RunAsync("tap X");
    }

    [Fact]
    public async Task ElectronicDocuments_ListTheTypesDocuments_AndOneOpensItsPdf()
    {
        await OpenJallenoOptionAsync(4, "MyElectronicDocumentsView");
        await RunAsync("pick uxMyElectronicDocumentsPopupDocumentTypePicker 0");
        var found = await RunAsync("tap uxMyElectronicDocumentsPopupSearchButton");
        // Picking type 0 lists FE-45120 and FE-44610 but not NC-1021, so the type filter keeps
        // other document kinds out.
        Assert.True(found.Contains("Número de documento FE-45120 Valor $ 37.247") && found.Contains("FE-44610") && !found.Contains("NC-1021"), found);
        // A third word in pick names the row's command to run instead of a plain selection.
        await RunAsync("pick uxMyElectronicDocumentsElectronicDocumentsList 0 ViewPdfDocumentCommand");
        await WaitForPageAsync("PdfViewerView");
        Assert.Matches(@"\[pdf\] #pdfViewer \d+ bytes %PDF", await RunAsync("show"));
        await RunAsync("tap X");
    }

    [Fact]
    public async Task SalesAdvisor_ListsTheSellers_CallsOne_AndSavesARating()
    {
        var sellers = await OpenJallenoOptionAsync(5, "SalesAdvisorView");
        Assert.Contains("Código AS-0311 Nombre Diana Molina Celular 3157778899", sellers);
        // Picking the seller's row with the phone number prints a [phone] line for the dialled
        // number.
        Assert.Contains("[phone] 3157778899", await RunAsync("pick uxSalesAdvisorlist 0 3157778899"));
        var popup = await RunAsync("pick uxSalesAdvisorlist 0 ShowRatingPopupCommand");
        popup += await RunAsync("pick Rating 4");
        var rated = await RunAsync("tap Calificar");
        // The popup and rating output are joined into the failure message.
        Assert.True(rated.Contains("calificación"), popup + rated);
        await RunAsync("tap Ok");
    }

    [Fact]
    public async Task Tips_ListTheContents_ShowOne_SaveARating_AndAContentBannerOpensItsSubCategories()
    {
        await LogInAsync("cliente@talvodex.co");
        await WaitForPageAsync("CategoriesView");
        await RunAsync("tab Cuenta");
        Assert.Contains("#UxTipsColletionView Cómo exhibir tus productos", await RunAsync("tap Tips y contenido"));
        // Showing a tip opens a local web page named by the content's id.
        Assert.Matches(@"\[web\] http://127\.0\.0\.1:\d+/content/c0000042-0000-4000-8000-000000000001\.html", await RunAsync("pick UxTipsColletionView 0 ShowCommand"));
        await RunAsync("tap uxCloseModalButton");
        await WaitForPageAsync("MyTipsView");
        await RunAsync("pick UxTipsColletionView 0 ShowRatingPopupCommand");
        await RunAsync("pick Rating 4");
        Assert.Contains("Gracias por tu calificación.", await RunAsync("tap RateCommand"));
        await RunAsync("tap Ok");

        // A banner of a content category opens its sub-categories.
        await RunAsync("tab Promos");
        // Banner 2 is a content category. Its sub-categories are listed with name and description
        // separated by " | ".
        Assert.Contains("#uxSubcategoryContentList Ventas Ventas | Inventario Inventario", await RunAsync("pick uxSlideBanners 2"));
        await RunAsync("tap uxCloseModalButton");
    }

    [Fact]
    public async Task Alliances_TheRechargeCategoryOpensThePartnersPage()
    {
        await LogInAsync("cliente@talvodex.co");
        await WaitForPageAsync("CategoriesView");
        // Category 4 opens the partners' web view with the customer, address and a token in the
        // query string.
        Assert.Matches(@"#uxAlliancesWebView https://aliados\.talvodex\.co/recargas\?cliente=C-1001&direccion=DIR-5001&token=\w+", await RunAsync("pick UxCategoryCollectionView 4"));
        await RunAsync("tap uxCloseModalButton");
    }

    [Fact]
    public async Task Notifications_OpenedAsAPushNotificationsTapWould_ListThem_AndARowShowsItsPage()
    {
        await LogInAsync("cliente@talvodex.co");
        await WaitForPageAsync("CategoriesView");
        // The notifications modal is opened directly rather than from a menu, as a push
        // notification tap would open it.
        await OpenModalAsync("NotificationsView");
        var list = await RunAsync("show");
        Assert.True(list.Contains("15 % en aseo esta semana"), list);
        await RunAsync("pick uxNotificationList 0");
        await WaitForPageAsync("NotificationsWebView");
        Assert.Contains("== NotificationsWebView Tu factura FE-45", await RunAsync("show"));
        // One back for the notification's page and one for the notifications modal.
        await RunAsync("back");
        await RunAsync("back");
    }

    /// <summary>The demo customer's store category Jalleno, then its sub-option; what the option's page shows.</summary>
    private async Task<string> OpenJallenoOptionAsync(int option, string page)
    {
        await LogInAsync("cliente@talvodex.co");
        await WaitForPageAsync("CategoriesView");
        // Category 3 is the Jalleno store category, which leads to its sub-options page.
        await RunAsync("pick UxCategoryCollectionView 3");
        await WaitForPageAsync("AccountSubOptionsView");
        await RunAsync($"pick uxAccountColletionView {option}");
        await WaitForPageAsync(page);
        return await RunAsync("show");
    }

}
