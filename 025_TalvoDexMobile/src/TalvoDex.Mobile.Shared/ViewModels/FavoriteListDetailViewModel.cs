/*
 * Shows the products of one favorite list received through navigation. The user can remove single
 * products or add every product that is not sold out to the cart. NavigateParameters sets
 * SelectedFavoriteList, and Items and Title depend on it, so Items is null until it runs. Removing
 * a product calls the favorite list model first and changes local state only on success. Adding
 * uses a list-taking overload of AddProductsAsync, then closes the modal.
 */
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Shared.Models;
using System.Windows.Input;
using Evmeria.Mobile.Core.Enums;
using TalvoDex.Core.DTO;
using TalvoDex.Mobile.Services;
using Evmeria.Core.Patterns;
using TalvoDex.Mobile.Services.Constants;

namespace TalvoDex.Mobile.Shared.ViewModels;

internal class FavoriteListDetailViewModel : StoreViewModelBase
{
    public ICommand DeleteProductListCommand { get; private set; }

    public ICommand AddProductsCommand { get; private set; }

    public FavoriteListUI SelectedFavoriteList { get; set; }

    /// <summary>
    /// Computed passthrough with no change notification of its own, hence the explicit
    /// OnPropertyChanged when the view appears.
    /// </summary>
    public OrderItemUICollection Items => SelectedFavoriteList?.Items;

    public override void NavigateParameters(Evmeria.Core.Mvvm.INavigationParameters navigationParameters)
    {
        // Expects a FavoriteListUI under Variables.FavoriteList; the page title is taken from its
        // Name.
        SelectedFavoriteList = navigationParameters.GetValue<FavoriteListUI>(Variables.FavoriteList);
        Title = SelectedFavoriteList.Name;
    }

    public FavoriteListDetailViewModel(IFavoriteListModel favoriteListModel, IShoppingCartService shoppingCartService, IProductCatalogModel productCatalogModel, IApplicationMonitoringService applicationMonitoringService, ICustomerAddressService customerAddressService, ICustomerCacheService customerCacheService, Evmeria.Core.FrontOffice.Interfaces.ISecurityService securityService, IAccountCacheService accountCacheService, IInventoryService inventoryService, IGeographicLocationService geographicLocationService, IBranchOfficeService branchOfficeService, ICustomerNotificationService customerNotificationService, IStrategyService strategyService, ICouponsService couponsService) : 
       base(shoppingCartService, favoriteListModel, productCatalogModel, applicationMonitoringService, customerAddressService, customerCacheService, securityService, accountCacheService, inventoryService, geographicLocationService, branchOfficeService, customerNotificationService, strategyService, couponsService)
    {
        // The generic command receives the tapped OrderItemUI as its parameter.
        DeleteProductListCommand = new Command<OrderItemUI>(async (product) => await DeleteProductListAsync(product));

        AddProductsCommand = new Command(async () => await AddProductsAsync());
        CategoryName = "Lista de Favoritos";
    }

    private async Task AddProductsAsync() 
    {
        // With three products of which one is sold out, the warning text is shown and only the
        // other two are added.
        string message = Items.Any(p => p.Product.SoldOut) ?
            "Quieres agregar todos los productos al carrito?" + Environment.NewLine + Environment.NewLine +
            "Tu lista tiene productos agotados, estos no serán incluidos en tu compra." :
            "Quieres agregar todos los productos al carrito?";
        
        await _deviceCommunicatorService.PopupAlertAsync("Lista de Favoritos", message, "Aceptar", "Cancelar", AlertType.YesNo, async () =>
        {
            // The filtered snapshot is passed to the overload taking a product list, not back into
            // this parameterless method.
            var products = Items.Where(p => !p.Product.SoldOut).ToList();

             await AddProductsAsync(products);
            await _navigationService.PopModalAsync();
        });
    }

    private async Task DeleteProductListAsync(OrderItemUI orderItem)
    {
        var product = orderItem.Product;

        await _deviceCommunicatorService.PopupAlertAsync("Lista de Favoritos", $"Quieres eliminar {product.Name} de tu lista?", "Aceptar", "Cancelar", AlertType.YesNo, async () =>
        {
            await ExcecuteFuncAsync(async () =>
            {
                // The server deletion comes first; the local list changes only when the response
                // reports success.
                DeleteProductFavoriteListResponseDTO response = await _favoriteListModel.DeleteProductAsync(SelectedFavoriteList.Id, product.Id);

                var message = response.Message;

                // On failure the server's message is shown unchanged; on success it is replaced
                // with a fixed confirmation.
                if (response.Successful)
                {
                    message = "Se eliminó el producto de tu lista!";
                    // Removes the item from the bound collection so the view updates, and also
                    // passes it to the list object's DeleteProduct.
                    Items.Remove(orderItem);
                    SelectedFavoriteList.DeleteProduct(orderItem);
                }

                await _deviceCommunicatorService.LongSnackbarAsync(message);
            });
        });
    }

    public override async Task OnViewAppearingAsync()
    {
        await ExcecuteFuncAsync(async () =>
        {
            await base.OnViewAppearingAsync();

            // BeginInvokeOnMainThread queues the Items notification without waiting for it; the
            // 500 ms delay then keeps ExcecuteFuncAsync running before it returns.
            await Task.Run(() =>
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    OnPropertyChanged(nameof(Items));
                });
            });

            await Task.Delay(500);
        });
    }
}
