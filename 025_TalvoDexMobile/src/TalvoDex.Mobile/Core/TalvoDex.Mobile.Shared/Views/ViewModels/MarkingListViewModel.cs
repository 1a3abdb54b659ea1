/*
 * Shows the markings stored in the shopping cart for one order item and lets the user add, edit or
 * delete them. NavigateParameters receives the item. Each time the view appears, PopulateList
 * reads the cart and keeps only the markings whose ProductBranchOfficeId equals the item's
 * Product.Id. Adding and editing open modal views that carry the item, and editing also carries
 * the chosen marking. Adding is refused once the marked quantities reach the item's quantity.
 * Deleting removes the marking from the cart, recomputes the cart's marking value, saves, sends a
 * message and reloads the list.
 */
using Evmeria.Core.Mvvm;
using Evmeria.Mobile.Core;
using Evmeria.Mobile.Core.Enums;
using Microsoft.Maui.Controls;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Core.Shared;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Services.Constants;
using TalvoDex.Mobile.Shared.Helpers;
using TalvoDex.Mobile.Shared.Resources;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Variables = TalvoDex.Mobile.Services.Constants.Variables;

namespace TalvoDex.Mobile.Shared.ViewModels
{
    internal class MarkingListViewModel : MobileViewModelBase
    {
        private readonly IShoppingCartService _shoppingCartService;

        private OrderItemUI _product;
        private IEnumerable<MarkingPurchaseDTO> _markings;
        private ObservableList<MarkingPurchaseDTO> _markingItems;

        public ICommand EditMarkingCommand { get; }
        public ICommand NewMarkingCommand { get; }
        public ICommand CloseModalViewCommand { get; }
        public ICommand DeleteMarkingCommand { get; }

        public MarkingListViewModel(IShoppingCartService shoppingCartService)
        {
            Title = "Marcación";
            _shoppingCartService = shoppingCartService;
            // Each command wraps its async method in an async lambda, so Command starts the work
            // without awaiting it.
            EditMarkingCommand = new Command<MarkingPurchaseDTO>(async (marking) => await EditMarking(marking));
            NewMarkingCommand = new Command(async () => await NewMarking());
            // Pops the modal view without awaiting the returned task.
            CloseModalViewCommand = new Command(() => _navigationService.PopModalAsync());
            DeleteMarkingCommand = new Command<MarkingPurchaseDTO>(async (marking) => await DeleteMarkingAsync(marking));
        }

        public ObservableList<MarkingPurchaseDTO> MarkingItems
        {
            get => _markingItems;
            set => SetProperty(ref _markingItems, value);
        }

        public OrderItemUI Product
        {
            get => _product;
            set => SetProperty(ref _product, value);
        }

        public override void NavigateParameters(INavigationParameters navigationParameters)
        {
            // Product must be set before the view appears, because PopulateList and NewMarking
            // read Product.Product.Id and Product.Quantity.
            Product = navigationParameters.GetValue<OrderItemUI>(Variables.SelectedMarkingProduct);
        }

        
        public override async Task OnViewAppearingAsync()
        {
            await ExcecuteFuncAsync(async () =>
            {
                await PopulateList();

            });
        }

        public async Task PopulateList()
        {
             // A new list is assigned before loading, so rows from the previous load are dropped
             // and the bound view receives a fresh collection.
             MarkingItems = new ObservableList<MarkingPurchaseDTO>();

            var shoppingCart = await _shoppingCartService.GetAsync();
             // _markings holds a deferred LINQ query over the cart's collection. Each later
             // enumeration, such as the Sum in NewMarking, filters the collection as it stands at
             // that moment.
             _markings = shoppingCart.MarkingPurchaseCollection.Where(x => x.ProductBranchOfficeId == Product.Product.Id);

            MarkingItems.AddRange(_markings);
        }

        public async Task EditMarking(MarkingPurchaseDTO marking)
        {
            await ExcecuteFuncAsync(async () =>
            {
                var parameters = new NavigationParameters
                {
                    { Variables.SelectedMarkingProduct, Product },
                    { Variables.EditMarkingProduct, marking }
                };

                await _navigationService.NavigateToModalAsync(ViewNames.MarkingEditView, parameters);
            }, ExceptionHandlerHelper.HandleConnectionException);
        }

        public async Task NewMarking()
        {
            await ExcecuteFuncAsync(async () =>
            {
                // Example: with an item quantity of 5 and markings of 2 and 3, the sum is 5, and 5
                // >= 5 shows the alert without opening the view. With markings of 2 and 2, the sum
                // is 4 and the marking view opens.
                if (_markings.Sum(x => x.Quantity) >= Product.Quantity)
                {
                    await _deviceCommunicatorService.PopupAlertAsync("Marcar producto", "No es posible adicionar una nueva marcación, debido a que ya cuentas con el total de productos marcados.");
                    return;
                }
                var parameters = new NavigationParameters
                {
                    { Variables.SelectedMarkingProduct, Product }
                };

                await _navigationService.NavigateToModalAsync(ViewNames.MarkingView, parameters);
            }, ExceptionHandlerHelper.HandleConnectionException);
        }

        /// <summary>
        /// The cart is changed only inside the callback handed to the alert, not before the alert
        /// is shown.
        /// </summary>
        private async Task DeleteMarkingAsync(MarkingPurchaseDTO marking)
        {
            await ExcecuteFuncAsync(async () =>
            {
                await _deviceCommunicatorService.PopupAlertAsync("Marcar producto",
                    "Vas a eliminar la marcación, deseas continuar?", "Si", "No", AlertType.Info,
                    async () =>
                    {
                        // The cast requires the collection to be a List<MarkingPurchaseDTO> at
                        // runtime. Remove matches by Equals and drops only the first match.
                        var shoppingCart = await _shoppingCartService.GetAsync();
                        ((List<MarkingPurchaseDTO>)shoppingCart.MarkingPurchaseCollection).Remove(marking);

                        // The total sums every remaining marking in the cart, not only this
                        // product's; for example, remaining costs of 10 and 15 give 25.
                        shoppingCart.MarkingValue = shoppingCart.MarkingPurchaseCollection.Sum(x => x.MarkingCost);
                        await _shoppingCartService.SaveAsync();

                        // Notifies subscribers to the MarkingListView message before the list is
                        // rebuilt from the saved cart.
                        MessagingCenter.Send(this, ViewNames.MarkingListView);
                        await PopulateList();
                    });
            }, ExceptionHandlerHelper.HandleConnectionException);
        }
    }
}
