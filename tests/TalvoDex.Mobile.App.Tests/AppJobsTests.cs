using System.Net;
using System.Net.Sockets;
using CommunityToolkit.Mvvm.Messaging;
using Evmeria.Core.IoC;
using Microsoft.AspNetCore.Builder;
using Microsoft.Maui.Controls;
using TalvoDex.Mobile.Host;
using Xunit;

namespace TalvoDex.Mobile.App.Tests;

/// <summary>
/// The app can start once a process (its container is static), so every job runs on one started app, in the phone
/// stand-in, against the server stand-in on a free loopback port. The server asks for an app update at the start.
/// </summary>
public sealed class StartedApp : IAsyncLifetime
{
    private WebApplication? _server;

    /// <summary>
    /// Collects everything the phone prints and is never cleared. RunAsync can therefore cut out
    /// one command's output by remembering the length before the command.
    /// </summary>
    private readonly StringWriter _printed = new();

    /// <summary>
    /// Wraps _printed in a synchronized writer, so the phone's writes and the reads in Printed go
    /// through one lock.
    /// </summary>
    public StartedApp() => Output = TextWriter.Synchronized(_printed);

    /// <summary>Where the phone prints; the synchronized writer locks on itself.</summary>
    public TextWriter Output { get; }

    public string Printed
    {
        // Takes the lock on Output, the object the synchronized writer locks on, so a snapshot is
        // never taken while a write is half done.
        get { lock (Output) return _printed.ToString(); }
    }

    /// <summary>
    /// Assigned in InitializeAsync. Until then it holds null!, but xUnit finishes the fixture's
    /// setup before any test gets it.
    /// </summary>
    public Phone Phone { get; private set; } = null!;

    /// <summary>
    /// Snapshot of Printed taken just after the update page was passed. It holds the whole startup
    /// print, which no later test can see again, and the start test asserts on it.
    /// </summary>
    public string UpdateNotice { get; private set; } = string.Empty;

    /// <summary>Where the server writes the codes, passwords and user names it sends, one line a message.</summary>
    public string OutboxFile { get; } = Path.Combine(Path.GetTempPath(), "talvodex-app-tests-outbox-" + Guid.NewGuid() + ".log");

    /// <summary>
    /// The order of the steps matters. The environment variables must be set before Phone.Start, so
    /// the app's configuration points at the loopback server. The server must be running before the
    /// app asks it for the minimum version.
    /// </summary>
    public async Task InitializeAsync()
    {
        // Binding to port 0 lets the operating system choose a free port. The listener is stopped
        // at once, so the server can take that port.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        // The doubled braces keep literal {0}, {1} and {2} placeholders for the app to fill. The
        // double underscores are the .NET configuration form of nested keys, here the first entry
        // of ServerConfigs.
        Environment.SetEnvironmentVariable("ServerConfigs__0__EndPointConfiguration__PrimaryEndPointFormat", $"http://127.0.0.1:{port}/{{0}}/api/{{1}}/{{2}}");
        Environment.SetEnvironmentVariable("PaymentProviderSettings__Wompi__Urls__TokenizeCardUrl", $"http://127.0.0.1:{port}/gateway/wompi/v1/tokens/cards");
        Environment.SetEnvironmentVariable("PaymentProviderSettings__Wompi__Urls__AcceptanceTokenUrl", $"http://127.0.0.1:{port}/gateway/wompi/v1/merchants/");
        // A fresh app-data folder for each run, so sessions or cached data from earlier runs are
        // not read back.
        Environment.SetEnvironmentVariable("TALVODEX_APPDATA", Path.Combine(Path.GetTempPath(), "talvodex-app-tests-" + Guid.NewGuid()));
        // A minimum version of 99.0.0 makes the server demand an update at startup. The outbox
        // file receives the codes and credentials the server would send.
        _server = TalvoDexServer.StandInServer.Build(["--port", port.ToString(), "--MinimumAppVersion", "99.0.0", "--OutboxFile", OutboxFile]);
        await _server.StartAsync();

        // The phone prints through Output, so both Printed and RunAsync see its text.
        Phone = new Phone(Output);
        Phone.Start();
        // Startup stops on the update page. Picking the first store entry and tapping Continuar
        // opens the store link and moves on to the welcome view. Until that is done the tests
        // cannot drive the app.
        await AppJobsTests.WaitForPageAsync("UpdateAppVersionView");
        await Phone.RunAsync("pick uxStoreInformationCollection 0");
        await Phone.RunAsync("tap Continuar");
        UpdateNotice = Printed;
    }

    /// <summary>
    /// Only the server is disposed. The phone, the environment variables and the temporary folders
    /// are left as they are.
    /// </summary>
    public async Task DisposeAsync() => await _server!.DisposeAsync();
}

public partial class AppJobsTests : IClassFixture<StartedApp>
{
    /// <summary>
    /// Type name of the welcome page. WaitForPageAsync compares it with the current page's type
    /// name, and SetRootPage receives it.
    /// </summary>
    private const string Welcome = "StartupWithoutSignInB2BView";
    /// <summary>
    /// The one shared fixture; every test drives the same app through it.
    /// </summary>
    private readonly StartedApp _app;

    /// <summary>
    /// xUnit passes the same StartedApp to every test in this class and runs them one at a time.
    /// Logins, carts, lists, addresses and orders made by one test are still there for the next.
    /// </summary>
    public AppJobsTests(StartedApp app) => _app = app;

    /// <summary>
    /// Reads only the startup snapshot. The notice must name version 99.0.0, the store listing must
    /// have been launched, and the welcome view must have been printed afterwards.
    /// </summary>
    [Fact]
    public void Start_WithAnOldVersion_ShowsTheUpdateNotice_OpensTheStore_AndGoesOnToWelcome()
    {
        Assert.Contains("Actualiza a la versión 99.0.0", _app.UpdateNotice);
        Assert.Contains("[launcher] https://play.google.com/store/apps/details?id=co.talvodex.mobile", _app.UpdateNotice);
        Assert.Contains("== " + Welcome, _app.UpdateNotice);
    }

    /// <summary>
    /// Tabs() walks up from the current page to the tabbed page, so the titles are checked in their
    /// order. A guest opening the account tab gets the account view, which offers only the button
    /// to log in.
    /// </summary>
    [Fact]
    public async Task Guest_OpensTheStoreWithItsTabs_AndTheAccountTabAsksToLogIn()
    {
        await StartAtWelcomeAsync();
        await GoToStoreAsync();
        Assert.Equal(["Tienda", "Promos", "Marcas", "Favoritos", "Cuenta"], Tabs().Children.Select(p => p.Title));

        var output = await RunAsync("tab Cuenta");
        Assert.Equal("AccountView", HostBridge.CurrentPage?.GetType().Name);
        Assert.Contains("[button] Tengo una Cuenta", output);
    }

    /// <summary>
    /// After login, the favorites and account tabs show data the server holds for the demo
    /// customer. Choosing branch office 1 makes CustomerHelper report Medellín. Branch office 0 is
    /// picked again at the end so later tests start with the original office.
    /// </summary>
    [Fact]
    public async Task Login_OpensTheStoreForTheCustomer_WithTheAccountMenuOfTheFlags()
    {
        await LogInAsync("cliente@talvodex.co");
        await WaitForPageAsync("CategoriesView");

        Assert.Contains("#uxFavoriteRadListView Mercado del mes", await RunAsync("tab Favoritos"));
        var account = await RunAsync("tab Cuenta");
        Assert.Contains("[label] Carolina Rojas", account);
        Assert.Contains("#uxAccountColletionView Mi Cuenta | Cambiar Contraseña | Mis compras | Mis Tarjetas | Mis Direcciones | Tips y contenido | Pagar Mis Facturas | Eliminar Cuenta", account);
        Assert.Contains("[phone] 3015550101", await RunAsync("tap uxAccountCellphoneImageButton"));

        await RunAsync("pick UxAccountBranchOfficePicker 1");
        await RunAsync("tap Aceptar");
        // Runs on the phone's main thread through Phone.Main, where the app's helpers and services
        // are used.
        var branchOffice = await _app.Phone.Main.RunAsync(() => TalvoDex.Mobile.Services.Helpers.CustomerHelper.GetBranchOfficeAsync());
        Assert.Equal("Medellín", branchOffice.Name);

        await RunAsync("pick UxAccountBranchOfficePicker 0");
        await RunAsync("tap Aceptar");
    }

    /// <summary>
    /// Tapping login with both fields empty gives the app's missing-field message. A wrong password
    /// gives the authentication error and leaves the app on LoginView. Each alert is closed with
    /// uxAcceptButton so the next step can reach the form.
    /// </summary>
    [Fact]
    public async Task Login_WithAnEmptyField_OrAWrongPassword_StaysOnLoginWithTheAppsMessage()
    {
        await StartAtWelcomeAsync();
        await RunAsync("tap Tengo una cuenta");
        await WaitForPageAsync("LoginView");
        Assert.Contains("Olvidaste ingresar tu usuario o contraseña", await RunAsync("tap uxLoginButton"));
        await RunAsync("tap uxAcceptButton");

        await RunAsync("type uxUsernameRadEntry cliente@talvodex.co");
        await RunAsync("type uxPasswordRadEntry Equivocada1!");
        Assert.Contains("No es posible autenticar el usuario", await RunAsync("tap uxLoginButton"));
        Assert.Equal("LoginView", HostBridge.CurrentPage?.GetType().Name);
        await RunAsync("tap uxAcceptButton");
    }

    /// <summary>
    /// Logging out from the account tab and confirming returns to welcome. The security service,
    /// asked on the main thread, must then report no authenticated user.
    /// </summary>
    [Fact]
    public async Task LogOut_EndsTheSession_AndReturnsToWelcome()
    {
        await LogInAsync("cliente@talvodex.co");
        await WaitForPageAsync("CategoriesView");
        await RunAsync("tab Cuenta");
        await RunAsync("tap uxAccountCloseSessionButton");
        await RunAsync("tap Aceptar");

        await WaitForPageAsync(Welcome);
        Assert.False(await _app.Phone.Main.RunAsync(() => DependencyLocator.GetInstance<Evmeria.Core.FrontOffice.Interfaces.ISecurityService>().IsAuthenticatedAsync()));
    }

    /// <summary>
    /// The host's network command switches connectivity. Going offline brings up ConnectivityView,
    /// and coming back returns to the welcome view that was showing before.
    /// </summary>
    [Fact]
    public async Task NetworkOff_ShowsTheOfflineNotice_AndBackOn_ClosesIt()
    {
        await StartAtWelcomeAsync();
        await RunAsync("network off");
        await WaitForPageAsync("ConnectivityView");
        await RunAsync("network on");
        await WaitForPageAsync(Welcome);
    }

    /// <summary>
    /// The guest store lists departments and the first department's categories. Picking category 0
    /// opens SearchResultsView with that category's products and prices.
    /// </summary>
    [Fact]
    public async Task Categories_ListDepartmentsAndCategories_AndACategoryOpensItsProducts()
    {
        await StartAtWelcomeAsync();
        var store = await GoToStoreAsync();
        Assert.Contains("#UxDepartmentCollectionView Despensa | Bebidas | Aseo", store);
        Assert.Contains("#UxCategoryCollectionView Granos | Aceites | Combos", store);

        var products = await RunAsync("pick UxCategoryCollectionView 0");
        Assert.Equal("SearchResultsView", HostBridge.CurrentPage?.GetType().Name);
        Assert.Contains("#UxProductCollection Arroz blanco 500 g $ 3.200", products);
    }

    /// <summary>
    /// The search is typed in upper case and still lists both juices. The first match shows a 10%
    /// discount. Searching for text that matches nothing shows the empty-list label from the app's
    /// resources.
    /// </summary>
    [Fact]
    public async Task Search_ByName_ListsTheMatches_AndNoMatchShowsTheEmptyState()
    {
        await StartAtWelcomeAsync();
        await GoToStoreAsync();
        await RunAsync("type uxSearchBar JUGO");
        var found = await RunAsync("enter uxSearchBar");
        Assert.True(found.Contains("#UxProductCollection Jugo de mango 1 L $ 5.040 -10% Ver detalles") && found.Contains("| Jugo de naranja 1 L"), found);

        await RunAsync("type uxSearchBar xyzzy");
        Assert.Contains("#UxProductCollection (empty: " + TalvoDex.Mobile.Resources.AppResources.ProductCatalog_EmptyList_LabelText, await RunAsync("enter uxSearchBar"));
    }

    /// <summary>
    /// For the logged-in customer, the my-products control opens SearchResultsView titled with the
    /// customer's bought products. The sunflower oil shows 11.900 less 15% = 10.115.
    /// </summary>
    [Fact]
    public async Task MyProducts_ListWhatTheCustomerBought()
    {
        await LogInAsync("cliente@talvodex.co");
        await WaitForPageAsync("CategoriesView");
        var mine = await RunAsync("tap uxMyProductsControl");
        Assert.Contains("== SearchResultsView Mis Productos", mine);
        Assert.True(mine.Contains("Aceite de girasol 1 L $ 10.115 -15% Ver detalles") && mine.Contains("| Jabón en barra x3"), mine);
    }

    /// <summary>
    /// The promos tab lists only discounted products, so the undiscounted rice must be absent.
    /// Three banners are shown. Picking banner 0 opens the product list of the category it points
    /// to.
    /// </summary>
    [Fact]
    public async Task Promos_ListTheDiscountedProductsAndBanners_AndABannerGoesWhereItSays()
    {
        await StartAtWelcomeAsync();
        await GoToStoreAsync();
        var promos = await RunAsync("tab Promos");
        Assert.Contains("#UxProductCollection Fríjol rojo 500 g $ 6.120 -10%", promos);
        Assert.DoesNotContain("Arroz blanco", promos);
        Assert.Contains("[slides] #uxSlideBanners 3", promos);

        Assert.Contains("== SearchResultsView Granos", await RunAsync("pick uxSlideBanners 0"));
    }

    /// <summary>
    /// The brands tab lists the manufacturers. After picking entry 2, picking entry 0 opens a
    /// product list for one manufacturer, and only that manufacturer's products are in it.
    /// </summary>
    [Fact]
    public async Task Manufacturers_ListTheManufacturers_AndOneListsItsProducts()
    {
        await StartAtWelcomeAsync();
        await GoToStoreAsync();
        Assert.Contains("Hogar Limpio", await RunAsync("tab Marcas"));
        await RunAsync("pick uxManufacturersList 2");
        var products = await RunAsync("pick uxManufacturersList 0");
        Assert.Contains("== SearchResultsView Todo Hogar Limpio", products);
        Assert.Contains("#UxProductCollection Detergente en polvo 1 kg", products);
        Assert.DoesNotContain("Arroz", products);
    }

    /// <summary>
    /// Product 1 of category 0 shows its list price and the discounted price, 6.800 less 10% =
    /// 6.120, plus a related-products list. The host reports that related card 2 has no favorites
    /// command to tap. Tapping the image row opens the image viewer.
    /// </summary>
    [Fact]
    public async Task ProductDetail_ShowsPriceDiscountImagesAndRelatedProducts()
    {
        await StartAtWelcomeAsync();
        await GoToStoreAsync();
        await RunAsync("pick UxCategoryCollectionView 0");
        var detail = await RunAsync("pick UxProductCollection 1");
        Assert.Contains("#uxProductNameLabel Fríjol rojo 500 g", detail);
        Assert.Contains("#uxProductPriceLabel $ 6.800", detail);
        Assert.Contains("#uxProductNewPriceLabel $ 6.120", detail);
        Assert.Contains("#uxProductDiscountLabel -10%", detail);
        Assert.Contains("#uxRelatedProductsList $ 3.200 $ 3.200 Arroz blanco 500 g", detail);
        Assert.Contains("[nothing to tap named AddRelatedProductCardToFavoritesCommand", await RunAsync("pick uxRelatedProductsList 2 AddRelatedProductCardToFavoritesCommand"));

        await RunAsync("tap uxProductCardDetailImages");
        Assert.Equal("ImageDetailViewerView", HostBridge.CurrentPage?.GetType().Name);
    }

    /// <summary>
    /// The host's link command feeds an app link. A product path with a product code opens that
    /// product's detail. A category path with a slug opens that category's products. The back
    /// command between them leaves the detail.
    /// </summary>
    [Fact]
    public async Task DeepLinks_OpenAProductsDetail_AndACategorysProducts()
    {
        await StartAtWelcomeAsync();
        await RunAsync("link https://www.talvodex.co/producto/ARZ-500");
        await WaitForPageAsync("ProductDetailView");
        Assert.Contains("#uxProductNameLabel Arroz blanco 500 g", await RunAsync("show"));

        await RunAsync("back");
        await RunAsync("link https://www.talvodex.co/categoria/limpieza-del-hogar");
        await WaitForPageAsync("SearchResultsView");
        var category = await RunAsync("show");
        Assert.Contains("== SearchResultsView Limpieza del hogar", category);
        Assert.Contains("Limpiador multiusos 1 L", category);
    }

    /// <summary>
    /// Two related products are added from a product's detail, then the product itself with
    /// quantity 2. The badge then counts three cart lines. In the cart view the rice line totals 2
    /// × 3.200 = 6.400. Emptying the cart at the end leaves nothing for later tests.
    /// </summary>
    [Fact]
    public async Task Cart_TakesAProductFromItsDetail_OnTheBadgeAndInTheCartView()
    {
        await LogInWithAnEmptyCartAsync();
        await RunAsync("pick UxCategoryCollectionView 0");
        await RunAsync("pick UxProductCollection 1");
        foreach (var (card, quantity) in new[] { (0, 2), (1, 3) })
        {
            await RunAsync($"pick uxRelatedProductsList {card} OpenRelatedProductNumericInputPopupCommand");
            await RunAsync("type uxQuantityEntry " + quantity);
            await RunAsync("tap Aceptar");
        }
        await RunAsync("tap Agregar");
        await RunAsync("type uxQuantityEntry 2");
        await RunAsync("tap Aceptar");
        var store = await RunAsync("show");
        Assert.True(store.Contains("[badge] 3"), store);

        var cart = await RunAsync("tap uxShoppingCartControl");
        Assert.Contains("== ShoppingCartView", cart);
        Assert.True(cart.Contains("Fríjol rojo 500 g UND $ 6.120 $ 6.800") && cart.Contains("Arroz blanco 500 g UND $ 3.200 $ 3.200 Total $ 6.400")
            && cart.Contains("Aceite de girasol 1 L UND $ 10.115 $ 11.900 Total $ 36.111"), cart);
        await RunAsync("tap uxEmptyCartButton");
        Assert.Contains("Tu carrito está vacío", await RunAsync("tap Aceptar"));
        await RunAsync("tap uxCloseModalButton");
    }

    /// <summary>
    /// Product 2 of category 0 allows a quantity of at most 0, so adding 1 is refused. Beans ×3 and
    /// rice ×2 make two lines. Beans at 19.278 plus rice at 6.400 make 25.678 to pay. Beans at 2
    /// make 19.278 × 2 / 3 = 12.852, and 12.852 + 6.400 = 19.252. Deleting the rice leaves only the
    /// beans line before the cart is emptied.
    /// </summary>
    [Fact]
    public async Task Cart_TakesAQuantityFromAStoreCard_ThenTheCartViewChangesRemovesAndEmpties()
    {
        await LogInWithAnEmptyCartAsync();
        await RunAsync("pick UxCategoryCollectionView 0");
        await RunAsync("pick UxProductCollection 2 Agregar");
        await RunAsync("type uxQuantityEntry 1");
        Assert.Contains("La cantidad máxima permitida para este producto es 0.", await RunAsync("tap Aceptar"));
        await RunAsync("tap Ok");
        foreach (var (card, quantity) in new[] { (1, 3), (0, 2) })
        {
            await RunAsync($"pick UxProductCollection {card} Agregar");
            await RunAsync("type uxQuantityEntry " + quantity);
            await RunAsync("tap Aceptar");
        }
        var store = await RunAsync("show");
        Assert.True(store.Contains("[badge] 2") && store.Contains("Fríjol rojo 500 g $ 6.120 -10% Ver detalles 3 Agregar"), store);

        var cart = await RunAsync("tap uxShoppingCartControl");
        Assert.Contains("Tienes un bono de regalo por $ 35.000", cart);
        Assert.True(cart.Contains("Fríjol rojo 500 g UND $ 6.120 $ 6.800 Total $ 19.278") && cart.Contains("Ir a pagar ($ 25.678)"), cart);
        await RunAsync("pick uxShoppingCartCollectionView 0 uxProductNumericInput");
        await RunAsync("type uxQuantityEntry 2");
        cart = await RunAsync("tap Aceptar");
        Assert.True(cart.Contains("Total $ 12.852") && cart.Contains("Ir a pagar ($ 19.252)"), cart);
        await RunAsync("pick uxShoppingCartCollectionView 1 DeleteProductCommand");
        cart = await RunAsync("tap Aceptar");
        Assert.True(cart.Contains("Carrito (2)") && cart.Contains("#uxShoppingCartCollectionView Fríjol rojo 500 g UND $ 6.120 $ 6.800 Total $ 12.852 10 %\n"), cart);
        await RunAsync("tap uxEmptyCartButton");
        Assert.Contains("Tu carrito está vacío", await RunAsync("tap Aceptar"));
    }

    /// <summary>
    /// Category 2 holds a kit whose components start at 1, 1 and 0. The first component is capped
    /// at 4, so 9 is refused. With it at 2 the kit totals 2 × 3.200 + 6.120 = 12.520. In the cart
    /// the kit line can be edited, and it reopens with the component still at 2.
    /// </summary>
    [Fact]
    public async Task KitProduct_TakesComponentsWithinTheKitsRules_AndGoesIntoTheCartAsAKit()
    {
        await LogInWithAnEmptyCartAsync();
        await RunAsync("pick UxCategoryCollectionView 2");
        await RunAsync("pick UxProductCollection 0 Agregar");
        await RunAsync("type uxQuantityEntry 1");
        var kit = await RunAsync("tap Aceptar");
        Assert.True(kit.Contains("#uxRegularComponents Arroz blanco 500 g $ 3.200 1 | Fríjol rojo 500 g $ 6.120 1 | Aceite de girasol 1 L $ 10.115 0"), kit);

        await RunAsync("pick uxRegularComponents 0 uxComponentQuantity");
        await RunAsync("type uxQuantityEntry 9");
        Assert.Contains("La cantidad máxima permitida para este producto es 4.", await RunAsync("tap Aceptar"));
        await RunAsync("tap Ok");
        await RunAsync("pick uxRegularComponents 0 uxComponentQuantity");
        await RunAsync("type uxQuantityEntry 2");
        Assert.Contains("Total del kit$ 12.520", await RunAsync("tap Aceptar"));
        await RunAsync("tap Continuar");
        Assert.Contains("Kit Mercado Básico se agregó al carrito.", await RunAsync("tap Agregar"));
        await RunAsync("tap Ok");

        var cart = await RunAsync("tap uxShoppingCartControl");
        Assert.True(cart.Contains("Editar kit Kit Mercado Básico KIT $ 12.520"), cart);
        Assert.Contains("#uxRegularComponents Arroz blanco 500 g $ 3.200 2", await RunAsync("pick uxShoppingCartCollectionView 0 KitProductCommand"));
    }

    /// <summary>
    /// Adds 2 of a product from department 1 and opens a new marking for that line. Saving without
    /// a type is refused. After picking a type and a position, the 26-character message is cut to
    /// "Feliz cumpleaños Ana", 20 characters. The saved marking then shows the position, quantity,
    /// text and price.
    /// </summary>
    [Fact]
    public async Task Marking_OfACartItem_TakesTheServersTypesPositionsAndPrice_WithinTheSettingsTextLength()
    {
        await LogInWithAnEmptyCartAsync();
        await RunAsync("pick UxDepartmentCollectionView 1");
        await RunAsync("pick UxCategoryCollectionView 0");
        await RunAsync("pick UxProductCollection 0 Agregar");
        await RunAsync("type uxQuantityEntry 2");
        await RunAsync("tap Aceptar");
        await RunAsync("tap uxShoppingCartControl");
        await RunAsync("pick uxShoppingCartCollectionView 0 Marcar");
        var marking = await RunAsync("tap Nueva Marcación");
        Assert.True(marking.Contains("== MarkingView") && marking.Contains("Cantidad de productos a marcar: 2"), marking);
        Assert.Contains("Debes seleccionar un tipo de marcación.", await RunAsync("tap Guardar"));
        await RunAsync("tap Ok");

        Assert.Contains("#uxMarkingCollection Leyenda Posición del mensaje", await RunAsync("pick uxMarkingType 0"));
        await RunAsync("pick uxMarkingPosition 1");
        marking = await RunAsync("type uxMarkingMessageEditor Feliz cumpleaños Ana María");
        Assert.True(marking.Contains("Leyenda Reverso de la etiqueta") && marking.Contains("Feliz cumpleaños Ana Cantidad"), marking);
        Assert.Contains("Tu información ha sido guardada correctamente!", await RunAsync("tap Guardar"));
        Assert.Contains("Leyenda Reverso de la etiqueta 2 Feliz cumpleaños Ana 1.600", await RunAsync("tap Ok"));

        // Editing it, a predefined message is written into the message editor.
        await RunAsync("pick uxMarkingListRadListView 0 EditMarkingCommand");
        Assert.Contains("[entry] ¡Feliz cumpleaños!", await RunAsync("pick uxMarkingMessage 0"));
        await RunAsync("tap uxCloseModalButton");
        Assert.Contains("Ir a pagar ($ 5.884)", await RunAsync("tap uxCloseModalButton"));
    }

    /// <summary>
    /// A guest's favorites tab asks to log in. The customer then creates, renames and deletes a
    /// list, leaving the seeded list with two products. One product is removed from that list, and
    /// what remains is added to the cart, where the oil appears.
    /// </summary>
    [Fact]
    public async Task FavoriteLists_AskTheGuestToLogIn_AndTheCustomerKeepsListsOnTheServer()
    {
        await StartAtWelcomeAsync();
        await GoToStoreAsync();
        Assert.Contains("Ingresa con tu usuario o crea una cuenta para poder ver este contenido.", await RunAsync("tab Favoritos"));

        await LogInWithAnEmptyCartAsync();
        await RunAsync("tab Favoritos");
        await RunAsync("tap Nueva Lista");
        await RunAsync("type \"Nombre de mi Lista\" Asado");
        Assert.Contains("| Asado 0 productos", await RunAsync("tap Guardar Lista"));
        await RunAsync("pick uxFavoriteRadListView 1 Editar");
        await RunAsync("type \"Nombre de mi Lista\" Asado familiar");
        Assert.Contains("| Asado familiar 0 productos", await RunAsync("tap Guardar Lista"));
        await RunAsync("pick uxFavoriteRadListView 1 Eliminar");
        Assert.Contains("#uxFavoriteRadListView Mercado del mes 2 productos Agregar al carrito Editar Eliminar\n", await RunAsync("tap Aceptar"));

        await RunAsync("pick uxFavoriteRadListView 0");
        await RunAsync("pick uxFavoriteRadListView 0 DeleteProductListCommand");
        Assert.Contains("#uxFavoriteRadListView Aceite de girasol 1 L", await RunAsync("tap Aceptar"));
        await RunAsync("back");
        await RunAsync("pick uxFavoriteRadListView 0 Agregar al carrito");
        Assert.Contains("Los productos fueron agregados al carrito.", await RunAsync("tap Aceptar"));
        Assert.Contains("#uxShoppingCartCollectionView Aceite de girasol 1 L", await RunAsync("tap uxShoppingCartControl"));
    }

    [Fact]
    public async Task Checkout_WithTheTermsAccepted_PlacesTheOrder_ACouponLowersABankTransfer_AndTheGatewayDeclinesACard()
    {
        // Each payment method starts from a fresh login with an empty cart and 4 beans. Cash keeps
        // the chosen delivery slot and places an order. With PSE an unknown coupon is refused and
        // BIENVENIDA10 lowers the total. The card is declined by the gateway. The card and PSE
        // rounds end with continue.
        foreach (var method in new[] { "Contra entrega (efectivo)", "PSE - Débito bancario", "Tarjeta de crédito" })
        {
            await LogInWithAnEmptyCartAsync();
            await RunAsync("pick UxCategoryCollectionView 0");
            await RunAsync("pick UxProductCollection 1 Agregar");
            await RunAsync("type uxQuantityEntry 4");
            await RunAsync("tap Aceptar");
            await RunAsync("tap uxShoppingCartControl");
            // Moves to the address choice, the first step of checkout.
            await RunAsync("tap ProcessToCheckoutCommand");
            // The other address, by its radio button.
            await RunAsync("pick uxCheckoutAddressesAddressList 1");
            await RunAsync("tap uxCheckoutAddressesSelectAddress");
            await WaitForPageAsync("CheckoutView");
            var slot = "";
            if (method.StartsWith("Contra"))
            {
                Assert.Contains("[browser] https://www.talvodex.co/terminos-y-condiciones", await RunAsync("tap Términos y condiciones"));
                // Keeps the text of scheduler entry 2 up to " (" as the slot. The confirmation
                // message must later name the same slot as the delivery date.
                slot = System.Text.RegularExpressions.Regex.Match(await RunAsync("pick uxCheckoutOrderScheduler 2"), @"#uxCheckoutOrderScheduler ([^(\n]+) \(").Groups[1].Value;
            }
            if (method.StartsWith("PSE"))
            {
                Assert.Contains("#uxCouponsCollection 10% en tu primera compra BIENVENIDA10", await RunAsync("tap uxCheckoutCoupon"));
                await RunAsync("type CouponDiscountCode NOEXISTE");
                Assert.Contains("El cupón NOEXISTE no existe.", await RunAsync("tap Aplicar"));
                await RunAsync("tap Ok");
                await RunAsync("type CouponDiscountCode BIENVENIDA10");
                await RunAsync("tap Aplicar");
                Assert.Contains("Total $ 23.256", await RunAsync("tap Ok"));
            }
            // Opens the payment-method choice and picks this round's method. For a card, the first
            // saved card is then selected.
            await RunAsync("tap uxCheckoutPaymentMethod");
            await RunAsync("tap " + method);
            if (method.StartsWith("Tarjeta"))
            {
                await RunAsync("pick uxCheckoutPaymentMethodsCardsList 0");
                await RunAsync("tap uxCheckoutPaymentMethodsSelectCreditCard");
            }
            Assert.Contains("#uxCheckoutPaymentMethod " + method, await RunAsync("tap uxCheckoutPaymentMethodsAccept"));
            // Continuing before the terms are accepted is refused with a reminder. Only after
            // uxCheckoutAcceptTerms does the summary open, with the chosen address and method.
            Assert.Contains("No olvides aceptar los Términos y Condiciones.", await RunAsync("tap Continuar"));
            await RunAsync("tap Ok");
            await RunAsync("tap uxCheckoutAcceptTerms");
            var resume = await RunAsync("tap Continuar");
            Assert.True(resume.Contains("[label] Carrera 68 # 5-10") && resume.Contains("#uxCheckoutResumeList TalvoDex " + method), resume);
            await RunAsync("tap Realizar pedido");
            var placed = await RunAsync("tap Aceptar");
            if (method.StartsWith("Tarjeta"))
            {
                Assert.Contains("La entidad rechazó el pago con tu tarjeta", placed);
                continue;
            }
            if (method.StartsWith("PSE"))
            {
                Assert.Matches(@"\[web\] https://pagos\.talvodex\.co/pse/PED-\d+", placed);
                continue;
            }
            // Captures the order number and the delivery slot from the confirmation. Group 1 is
            // the digits after PED-, and group 2 is the slot text up to the period.
            var number = System.Text.RegularExpressions.Regex.Match(placed, @"Recibimos tu pedido PED-(\d+) por \$ 25\.704; lo entregamos el ([^.]+)\.");
            Assert.True(number.Success && slot.Length > 0 && number.Groups[2].Value == slot, placed);
            var ending = await RunAsync("tap Ok");
            Assert.True(ending.Contains("== PaymentEndingView") && ending.Contains("¡Tu pedido se realizó con éxito!"), ending);
            await RunAsync("tap Cerrar");
            await WaitForPageAsync("CategoriesView");
            Assert.Contains("[badge] 0", await RunAsync("show"));
            await RunAsync("tab Cuenta");
            // The order history must list the order by its number parsed as an int, so leading
            // zeros are dropped. The line must also show today's date, the same total and the
            // chosen address.
            Assert.Matches($@" {int.Parse(number.Groups[1].Value)} {DateTime.Today:dd/MM/yyyy} \$ 25\.704 [^|]*Bodega: Carrera 68 # 5-10", await RunAsync("tap Mis compras"));
        }
    }

    /// <summary>
    /// This customer has no mobile number, so choosing an address leads to
    /// UpdateCustomerInformationView. A three-digit number is refused and a ten-digit one is saved,
    /// which returns to CheckoutView. Closing the modals then steps back through addresses, cart
    /// and product list in that order.
    /// </summary>
    [Fact]
    public async Task Checkout_OfACustomerWithoutAMobileNumber_AsksForIt_AndSavesTheContactData()
    {
        await LogInAsync("datos@talvodex.co");
        await WaitForPageAsync("CategoriesView");
        await RunAsync("pick UxCategoryCollectionView 0");
        await RunAsync("pick UxProductCollection 1 Agregar");
        await RunAsync("type uxQuantityEntry 4");
        await RunAsync("tap Aceptar");
        await RunAsync("tap uxShoppingCartControl");
        await RunAsync("tap ProcessToCheckoutCommand");
        await RunAsync("pick uxCheckoutAddressesAddressList 0");
        await RunAsync("tap uxCheckoutAddressesSelectAddress");
        await WaitForPageAsync("UpdateCustomerInformationView");
        await RunAsync("type uxMobileNumberRadEntry 315");
        Assert.Contains("El número móvil no es válido", await RunAsync("tap Guardar"));
        await RunAsync("tap Ok");
        await RunAsync("type uxMobileNumberRadEntry 3151234567");
        Assert.Contains("Actualizado exitoso.", await RunAsync("tap Guardar"));
        await RunAsync("tap Ok");
        await WaitForPageAsync("CheckoutView");
        foreach (var page in new[] { "CheckOutAddressesView", "ShoppingCartView", "SearchResultsView" })
        {
            await RunAsync("tap uxCloseModalButton");
            await WaitForPageAsync(page);
        }
    }

    /// <summary>
    /// Mi Cuenta shows the quota, the available amount, which varies, and the gift bonus. Tapping
    /// the promotions consent confirms that it was saved.
    /// </summary>
    [Fact]
    public async Task MyAccount_ShowsTheQuotaBalanceAndGiftBonus_AndSavesTheConsent()
    {
        await LogInAsync("cliente@talvodex.co");
        await WaitForPageAsync("CategoriesView");
        await RunAsync("tab Cuenta");
        var data = await RunAsync("tap Mi Cuenta");
        // An invoice paid by another test may have used up the positive balance, whose line then hides.
        Assert.Matches(@"\[label\] Cupo:\n  \[label\] \$ 2\.000\.000\n  \[label\] Disponible:\n  \[label\] \$ [\d.]+\n(  \[label\] Saldo a Favor:\n  \[label\] \$ 12\.500\n)?  \[label\] Bono Regalo:\n  \[label\] \$ 35\.000", data);
        Assert.Contains("Te enviaremos nuestras promociones.", await RunAsync("tap ReceivePromotionalCommunications"));
        await RunAsync("tap Ok");
    }

    /// <summary>
    /// Saving a new address without a department and city is refused. Each form step is then run in
    /// order and the save is confirmed. The address appears built from street type, number and
    /// side-line parts. Deleting entry 2 removes it, as the message naming "Casa" confirms.
    /// </summary>
    [Fact]
    public async Task MyAddresses_RefuseAnAddressWithoutACity_KeepANewOne_AndDeleteIt()
    {
        await LogInAsync("cliente@talvodex.co");
        await WaitForPageAsync("CategoriesView");
        await RunAsync("tab Cuenta");
        await RunAsync("tap Mis Direcciones");
        await RunAsync("tap Nueva Dirección");
        Assert.Contains("Debes seleccionar el Departamento y la Ciudad.", await RunAsync("tap Guardar"));
        await RunAsync("tap Ok");
        foreach (var command in new[]
        {
            "pick UxStateRadAutoCompleteView 1", "pick UxCityRadAutoCompleteView 0", "pick UxNeighborhoodRadAutoCompleteView 0", "pick uxStreetTypePicker 1",
            "type uxStreetNumberRadEntry 45", "type uxSideLineRadEntry 12", "type uxSideLineNumberRadEntry 30", "type uxMobileNumberRadEntry 3001234567",
            "type uxEmailRadEntry cliente@talvodex.co", "type uxAddressNameRadEntry Casa", "tap Guardar"
        })
        {
            await RunAsync(command);
        }
        Assert.Contains("Tu información ha sido guardada correctamente!", await RunAsync("tap Aceptar"));
        await RunAsync("tap Ok");
        await WaitForPageAsync("MyAddressesView");
        Assert.Contains("Carrera 45 #12-30 Chapinero Bogotá Cundinamarca", await RunAsync("show"));
        await RunAsync("pick uxAddressListRadListView 2 DeleteAddressCommand");
        Assert.Contains("La dirección Casa fue eliminada.", await RunAsync("tap Aceptar"));
        await RunAsync("tap Ok");
    }

    /// <summary>
    /// A number differing from 4111111111111111 only in its last digit is refused. The next save
    /// keeps the rest of the form and changes only the number. The new card shows masked after the
    /// existing one. Deleting entry 1 removes it, so "1111" no longer appears.
    /// </summary>
    [Fact]
    public async Task MyCreditCards_KeepACardThatPassesTheNumberCheck_RefuseOneThatFails_AndDeleteOne()
    {
        await LogInAsync("cliente@talvodex.co");
        await WaitForPageAsync("CategoriesView");
        await RunAsync("tab Cuenta");
        await RunAsync("tap Mis Tarjetas");
        await RunAsync("tap Agregar Tarjeta");
        await RunAsync("type uxCardHolderNameEntry CAROLINA ROJAS");
        await RunAsync("type uxCardNumberEntry 4111111111111112");
        await RunAsync("type uxCardExpirationDateEntry 12/30");
        await RunAsync("type uxCardCvvEntry 123");
        await RunAsync("tap uxCardTermsSwitch");
        await RunAsync("tap Guardar");
        Assert.Contains("no pudimos agregar tu tarjeta", await RunAsync("tap Aceptar"));
        await RunAsync("tap Ok");
        await RunAsync("type uxCardNumberEntry 4111111111111111");
        await RunAsync("tap Guardar");
        await RunAsync("tap Aceptar");
        await WaitForPageAsync("MyCreditCardsView");
        Assert.Contains("**** 4242\nCAROLINA ROJAS | ····  ····  ····  **** **** **** 1111", await RunAsync("show"));
        await RunAsync("pick uxCardRadListView 1 DeleteCardCommand");
        Assert.Contains("Tu tarjeta fue eliminada satisfactoriamente.", await RunAsync("tap Aceptar"));
        await RunAsync("tap Ok");
        Assert.DoesNotContain("1111", await RunAsync("show"));
    }

    /// <summary>
    /// Order positions in the history change as other tests place orders. The single history line
    /// is therefore split on " | " to find the seeded order's index. The option picked is then
    /// chosen by that index. Its options open the detail and the tracking. Closing both modals
    /// returns to MyOrdersView.
    /// </summary>
    [Fact]
    public async Task MyOrders_ListTheCustomersOrders_AndTheirOptionsOpenTheDetailAndTheTracking()
    {
        await LogInAsync("cliente@talvodex.co");
        await WaitForPageAsync("CategoriesView");
        await RunAsync("tab Cuenta");
        var orders = (await RunAsync("tap Mis compras")).Split('\n').Single(l => l.Contains("#uxOrderHistoryCollectionView")).Split(" | ");
        var index = Array.FindIndex(orders, o => o.Contains(" 742 22/08/2026 "));
        Assert.True(index >= 0 && orders.Any(o => o.Contains(" 788 14/11/2026 ")), string.Join("\n", orders));
        Assert.Contains("Ver detalle", await RunAsync($"pick uxOrderHistoryCollectionView {index} ViewOptionsCommand"));
        Assert.Contains("Aceite de oliva", await RunAsync("tap Ver detalle"));
        await RunAsync("tap uxCloseModalButton");
        var tracking = await RunAsync("tap Seguimiento del pedido");
        Assert.True(tracking.Contains("Recibido en Plataforma 22/08/2026") && tracking.Contains("Entregado"), tracking);
        await RunAsync("tap uxCloseModalButton");
        await RunAsync("tap uxCloseModalButton");
        await WaitForPageAsync("MyOrdersView");
    }

    /// <summary>
    /// Category 3 opens an account sub-options view, whose entry 6 lists external orders. Entry 1
    /// is rated 4 with a comment. After reopening the list, its options no longer offer rating. A
    /// date range containing neither order leaves no "EXT-4" entry.
    /// </summary>
    [Fact]
    public async Task ExternalOrders_FromTheJallenoCategory_ListTheAdvisorsOrders_AndARatedOneIsNotOfferedForRatingAgain()
    {
        await LogInAsync("cliente@talvodex.co");
        await WaitForPageAsync("CategoriesView");
        await RunAsync("pick UxCategoryCollectionView 3");
        await WaitForPageAsync("AccountSubOptionsView");
        var orders = await RunAsync("pick uxAccountColletionView 6");
        Assert.Contains("EXT-46102 09/12/2026", orders);
        Assert.Contains("EXT-45871 26/11/2026", orders);
        await RunAsync("pick uxOrderHistoryCollectionView 1 ViewOptionsCommand");
        await RunAsync("tap Calificar al transportador");
        await RunAsync("pick Rating 4");
        await RunAsync("type UxEditor Llegó a tiempo");
        Assert.Contains("Guardamos tu calificación del pedido EXT-45871.", await RunAsync("tap Calificar"));
        await RunAsync("tap Ok");
        await RunAsync("tap uxCloseModalButton");
        await RunAsync("back");
        await RunAsync("pick uxAccountColletionView 6");
        Assert.DoesNotContain("Calificar al transportador", await RunAsync("pick uxOrderHistoryCollectionView 1 ViewOptionsCommand"));
        await RunAsync("tap uxCloseModalButton");

        // A date range with no orders empties the list.
        await RunAsync("tap OpenDateFilterPopupCommand");
        await RunAsync("type uxFromDatePicker 2026-01-01");
        await RunAsync("type uxToDatePicker 2026-01-31");
        var filtered = await RunAsync("tap ApplyDateFilterCommand");
        Assert.True(filtered.Contains("Desde 01/01/2026, Hasta 31/01/2026") && !filtered.Contains("EXT-4"), filtered);
    }

    /// <summary>The demo customer logged in, with the cart emptied from the cart view, on the store's start tab.</summary>
    private async Task LogInWithAnEmptyCartAsync()
    {
        // Logs in and opens the cart. If it is not already empty, it is emptied and the
        // confirmation accepted. Either way the cart modal is closed and the store's start view is
        // awaited.
        await LogInAsync("cliente@talvodex.co");
        await WaitForPageAsync("CategoriesView");
        if (!(await RunAsync("tap uxShoppingCartControl")).Contains("Tu carrito está vacío"))
        {
            await RunAsync("tap uxEmptyCartButton");
            await RunAsync("tap Aceptar");
        }
        await RunAsync("tap uxCloseModalButton");
        await WaitForPageAsync("CategoriesView");
    }

    /// <summary>Puts the app back on the welcome view, with no user, as a new start would.</summary>
    private async Task StartAtWelcomeAsync()
    {
        // Runs on the app's main thread. It logs off only when a user is signed in, and it sets
        // the root page directly. This gives the same end state whether the previous test left a
        // guest, a customer or an open modal.
        await _app.Phone.Main.RunAsync(async () =>
        {
            var security = DependencyLocator.GetInstance<Evmeria.Core.FrontOffice.Interfaces.ISecurityService>();
            if (await security.IsAuthenticatedAsync()) await security.LogOffAsync();
            // As the app's log off does: the last customer and delivery address are forgotten.
            TalvoDex.Mobile.Services.Helpers.CustomerHelper.ClearAddress();
            DependencyLocator.GetInstance<TalvoDex.Mobile.Services.ICustomerCacheService>().Save(new TalvoDex.Core.DTO.CustomerActiveInformationDTO());
            // As the app's log off does: the store that is left stops taking links.
            WeakReferenceMessenger.Default.Send(new TalvoDex.Mobile.Entity.DeepLinkCloseSessionMessage(TalvoDex.Mobile.Services.Constants.Variables.DeepLinkCloseSession));
            DependencyLocator.GetInstance<Evmeria.Mobile.Core.Interfaces.INavigationService>().SetRootPage(Welcome);
            return true;
        });
        await WaitForPageAsync(Welcome);
    }

    /// <summary>"Echar un vistazo": the guest's store; what it shows once it opened.</summary>
    private async Task<string> GoToStoreAsync()
    {
        // Opens the guest store from the welcome view. The returned text is the store's show
        // output, not the tap's, so it holds the full page once it has loaded.
        await RunAsync("tap Echar un vistazo");
        await WaitForPageAsync("CategoriesView");
        return await RunAsync("show");
    }

    /// <summary>
    /// Starts from welcome and uses the password every test account shares. It does not wait for
    /// the result, so callers wait for CategoriesView or check the login page themselves.
    /// </summary>
    private async Task LogInAsync(string user)
    {
        await StartAtWelcomeAsync();
        await RunAsync("tap Tengo una cuenta");
        await WaitForPageAsync("LoginView");
        await RunAsync("type uxUsernameRadEntry " + user);
        await RunAsync("type uxPasswordRadEntry TalvoDex2026!");
        await RunAsync("tap uxLoginButton");
    }

    /// <summary>Runs one host command and returns what the host printed for it.</summary>
    private async Task<string> RunAsync(string command)
    {
        // Printed only grows, so the text after this length is exactly what the host printed while
        // the command ran.
        var before = _app.Printed.Length;
        await _app.Phone.RunAsync(command);
        return _app.Printed[before..];
    }

    /// <summary>
    /// Climbs the Parent chain from the current page until it finds a TabbedPage. If none is found
    /// the element ends as null and the assertion fails. exactMatch false also accepts subclasses.
    /// </summary>
    private static TabbedPage Tabs()
    {
        Element? element = HostBridge.CurrentPage;
        while (element is not null and not TabbedPage) element = element.Parent;
        return Assert.IsType<TabbedPage>(element, exactMatch: false);
    }

    /// <summary>
    /// Also used by the fixture's setup, hence internal static.
    /// </summary>
    internal static async Task WaitForPageAsync(string pageName)
    {
        // Polls every 200 ms up to 100 times, about 20 seconds. It stops early once the current
        // page's type name matches.
        for (var i = 0; i < 100 && HostBridge.CurrentPage?.GetType().Name != pageName; i++)
        {
            await Task.Delay(200);
        }

        // Fails with the page actually showing when the wait ran out.
        Assert.Equal(pageName, HostBridge.CurrentPage?.GetType().Name);
    }
}
