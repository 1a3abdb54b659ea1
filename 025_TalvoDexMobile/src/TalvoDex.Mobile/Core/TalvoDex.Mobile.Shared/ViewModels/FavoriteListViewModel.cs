/*
 * Drives the favorite-lists screen: it loads the customer's lists into Items, then lets the user
 * create, rename, delete, open and add whole lists to the cart through commands bound in the
 * constructor. On appearing, it runs the base setup and then starts the search control, the
 * account restrictions check and the banner load together, with the list itself loaded only when
 * Items is empty. Branch office and address changes reload the lists and banners while the view is
 * displayed, and otherwise clear Items so the next appearance reloads them. The shared _isEditing
 * flag decides whether SaveList renames SelectedList or creates a new list.
 */
using Evmeria.Core.Extensions;
using Evmeria.Mobile.Core.Enums;
using CommunityToolkit.Maui.Core;
using TalvoDex.Core.DTO.Enums;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Resources;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Services.Helpers;
using TalvoDex.Mobile.Shared.Helpers;
using TalvoDex.Mobile.Shared.Models;
using TalvoDex.Mobile.Shared.Resources;
using System.Windows.Input;
using Command = Microsoft.Maui.Controls.Command;
using Constants = TalvoDex.Mobile.Services.Constants;

namespace TalvoDex.Mobile.Shared.ViewModels
{
    internal class FavoriteListViewModel : StoreViewModelBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="favoriteListModel">Modelo de lista de compra</param>
        /// <param name="securityService">Servicio de seguridad</param>
        /// <param name="shoppingCartService">Shopping cart servicio</param>
        /// <param name="applicationMonitoringService">Servicio de monitoring</param>
        /// <param name="accountCacheService">Servicio de cache de la cuenta</param>
        /// <param name="customerCacheService">Servicio de cache del cliente</param>
        /// <param name="productCatalogModel">Modelo de catalogo de productos</param>
        /// <param name="customerAddressService">Servicio de direcciones</param>
        /// <param name="inventoryService">Servicio de inventario</param>
        /// <param name="geographicLocationService">Servicio de localizacion</param>
        /// <param name="branchOfficeService">Servicio de sucursales</param>
        /// <param name="customerNotificationService">Servicio de notificaciones</param>
        /// <param name="strategyService">Servicio de estrategias</param>
        /// <param name="couponsService">Servicio de cupones</param>
        public FavoriteListViewModel(IFavoriteListModel favoriteListModel,
                                     Core.FrontOffice.Interfaces.IShoppingCartService shoppingCartService,
                                     Evmeria.Core.FrontOffice.Interfaces.ISecurityService securityService,
                                     IApplicationMonitoringService applicationMonitoringService,
                                     IAccountCacheService accountCacheService,
                                     ICustomerCacheService customerCacheService,
                                     IProductCatalogModel productCatalogModel,
                                     Core.FrontOffice.Interfaces.ICustomerAddressService customerAddressService,
                                     Core.FrontOffice.Interfaces.IInventoryService inventoryService,
                                     Core.FrontOffice.Interfaces.IGeographicLocationService geographicLocationService,
                                     Core.FrontOffice.Interfaces.IBranchOfficeService branchOfficeService,
                                     ICustomerNotificationService customerNotificationService,
                                     Evmeria.Core.Patterns.IStrategyService strategyService,
                                     ICouponsService couponsService)
                                    : base(shoppingCartService,
                                           favoriteListModel,
                                           productCatalogModel,                                           
                                           applicationMonitoringService,
                                           customerAddressService,
                                           customerCacheService,
                                           securityService,
                                           accountCacheService,
                                           inventoryService,
                                           geographicLocationService,
                                           branchOfficeService,
                                           customerNotificationService,
                                           strategyService,
                                           couponsService)
        {
            // Title is also the heading of every alert here and the department and category name
            // given to products tracked in AddListToCart.
            Title = "Lista de Favoritos";

            // Each command wraps one private handler; the async lambdas let Command, which takes a
            // synchronous action, start the awaited handler.
            SelectFavoriteListCommand = new Command<FavoriteListUI>(async (selectedList) => await SelectedFavoriteList(selectedList));
            ShowPopupCommand = new Command(ShowPopup);
            SaveFavoriteListCommand = new Command(async () => await SaveList());
            DeleteListCommand = new Command<FavoriteListUI>(async (list) => await DeleteListAsync(list));
            EditListCommand = new Command<FavoriteListUI>(EditList);
            AddListToCartCommand = new Command<FavoriteListUI>(async (list) => await AddListToCart(list));

            // Clearing Items on log off makes Items.Count zero, so BlockActionsAsync reloads the
            // lists the next time the view appears.
            securityService.OnLogOff += (sender, e) => Items.Clear();

            /// Refresh favorite list when branch office changes
            CustomerHelper.BranchOfficeChanged -= CustomerHelper_BranchOfficeChanged;
            // Branch office and address changes both go through RefreshFavoriteList.
            CustomerHelper.BranchOfficeChanged += CustomerHelper_BranchOfficeChanged;
            /// Change Address event 
            CustomerHelper.AddressChanged -= CustomerHelper_AddressChanged;
            CustomerHelper.AddressChanged += CustomerHelper_AddressChanged;
            /// Refresh cart information when a product is added to the cart
            _shoppingCartService.ItemCartAdded += ShoppingCartService_ItemCartAdded;
            // All three cart events lead to RefreshShoppingCartInformationAsync.
            _shoppingCartService.CartEmptied += _shoppingCartService_CartEmptied;
            /// refresh page when load cache shoppingCart 
            _shoppingCartService.CartCacheLoaded += ShoppingCartService_CartCacheLoaded;
        }

        /// <summary>
        /// Cuando se muestra la pantalla
        /// </summary>
        /// <returns></returns>
        public override async Task OnViewAppearingAsync()
        {
            // The base appearing logic gets connection-specific exception handling, separate from
            // the wrapper used for the parallel tasks below.
            await ExcecuteFuncAsync(
                                    () => base.OnViewAppearingAsync()
                                    , ExceptionHandlerHelper.HandleConnectionException);

            GetUserMessage();

            // The three async methods start running as soon as they are called here, before the
            // wrapper below awaits them together.
            var taskCollection = new Task[] { SetSearchProductsControlAsync(),
                                              BlockActionsAsync(),
                                              LoadBannersAsync()
                                            };            
            
            await ExcecuteFuncAsync(async () =>
            {
                await Task.WhenAll(taskCollection);
            });

            // Set after all tasks finish, so the not-authenticated control reflects the state once
            // loading is done.
            ShowNotAuthenticatedUserControl = !IsUserAuthenticated;

            // Applies the account restrictions to the two disabling flags and loads the lists only
            // when none are held yet. The flags are only ever raised to true here, never reset to
            // false.
            async Task BlockActionsAsync()
            {
                // Anonymous users get no restriction check and no list load.
                if (IsUserAuthenticated.Equals(false))
                {
                    return;
                }

                var restrictions = _accountCacheService.GetAccountRestrictions();

                if (restrictions.ReadOnly)
                {
                    IsFavoriteOptionsDisabled = true;
                }

                if (restrictions.Buy)
                {
                    IsAddListToCartDisabled = true;
                }

                // Lists already in Items are kept across appearances; only an empty collection
                // (first visit, after log off, or after a change while hidden) triggers a reload.
                if (Items.Count.Equals(0))
                {
                    await RefreshList();
                }
            }
        }

        /// <summary>
        /// Only delegates to the base implementation.
        /// </summary>
        public override Task OnViewDisappearingAsync()
        {
            return base.OnViewDisappearingAsync();
        }

        /// <summary>
        /// Evento que se ejecuta cuando cambia la sucursal
        /// </summary>        
        private async void CustomerHelper_BranchOfficeChanged(BranchOfficeChangedArgs branchOfficeChangedArgs)
        {
            await RefreshFavoriteList();
        }

        /// <summary>
        /// Evento que se ejecuta cuando cambia la direccion
        /// </summary>        
        private async void CustomerHelper_AddressChanged(AddressChangedArgs addressChangedArgs)
        {
            await RefreshFavoriteList();
        }

        /// <summary>
        /// Handles a branch office or address change. It hides the banner and empties the carousel,
        /// then either reloads the lists and banners together or, when the view is not shown, just
        /// clears Items so BlockActionsAsync reloads them on the next appearance. The two lambdas
        /// let the helper read and write _isRefreshingFavoritesFromChangeAddressOrBranchOffice, a
        /// flag kept apart from the one RefreshList uses.
        /// </summary>
        private Task RefreshFavoriteList()
        {
            return ExcecuteFuncAsync(async () =>
            {
                BannerVisible = false;
                CarouselProducts = new ProductsCarouselUICollection();

                if (ViewDisplayed)
                {
                    var taskCollection = new Task[] { RefreshList(), LoadBannersAsync() };

                    await ExcecuteFuncAsync(async () =>
                    {
                        await Task.WhenAll(taskCollection);
                    });
                }
                else
                {
                    Items.Clear();
                }
            }, (busy) =>
            {
                _isRefreshingFavoritesFromChangeAddressOrBranchOffice = busy;
            }, () =>
            {
                return _isRefreshingFavoritesFromChangeAddressOrBranchOffice;
            });            
        }

        /// <summary>
        /// Reloads all lists from the model, using PrimaryColor, and replaces Items with the
        /// model's collection. Save, delete and branch office or address changes all end by calling
        /// it.
        /// </summary>
        internal async Task RefreshList()
        {
            await ExcecuteFuncAsync(async () =>
            {
                await _favoriteListModel.LoadAllAsync(PrimaryColor);

                // Clearing before AddRange keeps lists from showing up twice when Items already
                // holds them.
                Items.Clear();
                Items.AddRange(_favoriteListModel.FavoriteListCollection);
                // On an empty result FirstOrDefault gives null, which the SelectedList setter
                // ignores, so the previous selection stays.
                SelectedList = Items.FirstOrDefault();
            }, (isBusy) => { _isProcessingFavoriteList = isBusy; },
               () => { return _isProcessingFavoriteList; },
               ExceptionHandlerHelper.HandleConnectionException);
        }

        /// <summary>
        /// Checks that the list has items, asks for confirmation, then adds every item to the cart
        /// in one call, tracks each product and saves the cart.
        /// </summary>
        private async Task AddListToCart(FavoriteListUI list)
        {
            if (list.Items.Count == 0)
            {
                await _deviceCommunicatorService.PopupAlertAsync(Title, AppResources.FavoriteList_EmptyListValidation_Message);
                return;
            }

            // The adding work is passed as the callback of this confirmation alert, with "Aceptar"
            // and "Cancelar" as its buttons.
            await _deviceCommunicatorService.PopupAlertAsync(Title, "Quieres agregar todos los productos al carrito?", "Aceptar", "Cancelar", AlertType.NOTICE, async () =>
            {
                await ExcecuteFuncAsync(async () =>
                {
                    // The result of AddItemsAsync is discarded; failures reach the exception
                    // handler below instead.
                    _ = await _shoppingCartService.AddItemsAsync(new Core.DTO.OrderItemCollectionDTO(list.Items));

                    // Add products to ApplicationMonitoring
                    foreach (var item in list.Items)
                    {
                        // The chained assignment sets both DepartmentName and CategoryName on each
                        // product to the screen title before it is tracked.
                        item.Product.DepartmentName = item.Product.CategoryName = Title;
                        _applicationMonitoringService.TrackAddingProduct(item.Product, ViewName, ViewName);
                    }

                    // Saving after the add stores the updated cart once for the whole list, not
                    // once per item.
                    await _shoppingCartService.SaveAsync();

                    await _deviceCommunicatorService.ShortSnackbarAsync("Los productos fueron agregados al carrito.");

                }, (exception) =>
                {
                    // The error alert is started without being awaited.
                    _ = _deviceCommunicatorService.PopupAlertAsync(Title, "Ocurrió un error al agregar los productos al carrito.");
                });
            });
        }

        /// <summary>
        /// Enters edit mode: SaveList will rename this list instead of creating one, and the popup
        /// opens pre-filled with its current name.
        /// </summary>
        private void EditList(FavoriteListUI list)
        {
            _isEditing = true;
            SelectedList = list;
            ListName = list.Name;
            IsPopupOpen = true;
        }

        private async Task DeleteListAsync(FavoriteListUI list)
        {            
            // The list being deleted becomes the selection when another list is selected; when
            // nothing is selected, SelectedList stays null.
            if (SelectedList is not null && SelectedList.Id != list.Id)
            {
                SelectedList = list;
            }

            await _deviceCommunicatorService.PopupAlertAsync(Title, $"Quieres eliminar esta lista {list.Name}?", "Aceptar", "Cancelar", AlertType.NOTICE, async () =>
            {                
                await ExcecuteFuncAsync(async () =>
                {
                    Guid listId = list.Id;
                    var response = await _favoriteListModel.DeleteAsync(listId);

                    // The toast shows the model's message unless the delete succeeded, in which
                    // case it is replaced with a confirmation naming the list.
                    string toastMessage = response.Message;

                    if (response.Successful)
                    {
                        Items.Remove(list);
                        toastMessage = $"La lista {list.Name} fue eliminada";
                    }

                    await _deviceCommunicatorService.LongSnackbarAsync(toastMessage);
                    // The reload runs whether or not the delete succeeded, so Items ends up
                    // matching the model's data.
                    await RefreshList();
                });
            });
        }

        /// <summary>
        /// Opens the detail view for a list unless the options are disabled or a navigation is
        /// already running.
        /// </summary>
        private async Task SelectedFavoriteList(FavoriteListUI favoriteList)
        {
            if (IsFavoriteOptionsDisabled)
                return;

            if (IsBusy)
                return;

            // The "SelectedList" message goes out before the empty check, so subscribers receive
            // the list even when it has no items.
            MessagingCenter.Send("", "SelectedList", favoriteList);

            if (favoriteList.Count.Equals(0))
            {
                await _deviceCommunicatorService.PopupAlertAsync(Title, AppResources.FavoriteList_EmptyListValidation_Message);
                return;
            }

            // IsBusy stays raised for the modal navigation, so a second tap during it hits the
            // IsBusy check above and is ignored.
            IsBusy = true;

            await _navigationService.NavigateToModalAsync(ViewNames.FavoriteListDetailView, new Evmeria.Core.Mvvm.NavigationParameters() { { Constants.Variables.FavoriteList, favoriteList } }, newInstance: false);

            IsBusy = false;
        }

        /// <summary>
        /// Toggles the name popup for authenticated users whose options are not disabled.
        /// </summary>
        private void ShowPopup()
        {
            if (IsUserAuthenticated.Equals(false))
            {
                return;
            }

            if (IsFavoriteOptionsDisabled)
            {
                return;
            }

            // Leaving edit mode clears the name. For example, EditList opens the popup with
            // "Mercado"; pressing this command closes it, resets _isEditing and empties ListName,
            // so the next open starts a new list.
            if (_isEditing)
            {
                _isEditing = false;
                ListName = string.Empty;
            }

            IsPopupOpen = !IsPopupOpen;
        }

        /// <summary>
        /// Saves the name typed in the popup: in edit mode it renames SelectedList, otherwise it
        /// creates a new list. Both paths end by reloading all lists.
        /// </summary>
        private async Task SaveList()
        {
            if (ListName.IsNullOrEmpty())
            {
                await _deviceCommunicatorService.PopupAlertAsync("Lista de Favoritos", "Debes digitar el nombre de tu lista.");
                return;
            }

            await ExcecuteFuncAsync(async () =>
            {
                if (_isEditing)
                {
                    // The rename is applied before the update call and undone when the model
                    // returns null, so the UI falls back to the old name.
                    var currentName = SelectedList.Name;
                    SelectedList.Name = ListName;
                    var result = await _favoriteListModel.UpdateAsync(SelectedList);

                    if (result is null)
                    {
                        SelectedList.Name = currentName;
                        await _deviceCommunicatorService.ShortSnackbarAsync("Ocurrió un error al actualizar tu lista!");
                    }
                    else
                    {
                        // Tracked with the new name first and the previous name second.
                        _applicationMonitoringService.TrackFavoriteList("Edit", ListName, currentName);
                        // Needed because the rename changed a property of an item already in
                        // Items, not the collection itself.
                        SelectedList.RefreshBinding();

                        IsPopupOpen = false;
                        await _deviceCommunicatorService.ShortSnackbarAsync("Tu lista fue actualizada!");
                    }
                }
                else
                {
                    var listSaved = await _favoriteListModel.SaveAsync(ListName);

                    if (listSaved is not null)
                    {
                        _applicationMonitoringService.TrackFavoriteList("Add", ListName, "");

                        // The backing field is written directly, not through the ListName setter.
                        _listName = string.Empty;
                        Items.Add(listSaved);
                        IsPopupOpen = false;

                        SelectedList = listSaved;

                        // Tells subscribers of "AddedList" about the new list, sending an empty
                        // string as the sender.
                        Microsoft.Maui.Controls.MessagingCenter.Send(string.Empty, "AddedList", listSaved);
                    }
                    else
                    {
                        await _deviceCommunicatorService.PopupAlertAsync(Title, "Ocurrio un error al guardar la lista!");
                    }
                }

                // After the reload, SelectedList is the first loaded list, or stays as it was when
                // the reload returns none.
                await RefreshList();
            });
        }

        /// <summary>
        /// Refrescar la pagina cuando se agrega un item en el carrito
        /// </summary>        
        private async void ShoppingCartService_ItemCartAdded(Core.DTO.ItemCartAddedEventArgs itemCartAddedEventArgs)
        {
            await RefreshShoppingCartInformationAsync();
        }

        /// <summary>
        /// Refrescar la pagina cuando se vacia el carrito
        /// </summary>        
        private async void _shoppingCartService_CartEmptied(Core.DTO.CartEmptyEventArgs cartEmptyEventArgs)
        {
            await RefreshShoppingCartInformationAsync();
        }

        /// <summary>
        /// Refrescar la pagina cuando se carga el cache del shopping cart
        /// </summary>        
        private async void ShoppingCartService_CartCacheLoaded(Core.DTO.CartLoadCacheEventArgs cartLoadCacheEventArgs)
        {
            await RefreshShoppingCartInformationAsync();
        }

        /// <summary>
        /// Loads the favorites banner only for authenticated users and only while the
        /// BannerInFavoritesSectionModule feature flag is on.
        /// </summary>
        private async Task LoadBannersAsync()
        {
            if (IsUserAuthenticated.Equals(false))
            {
                return;
            }

            if (FeaturesFlagService.BannerInFavoritesSectionModule)
            {
                await LoadBannersAsync(BannerSection.Favorites);
            }
        }

        /// <summary>
        /// Whatever section is passed in, only the Favorites section is refreshed, and only under
        /// the same user and feature flag checks as LoadBannersAsync.
        /// </summary>
        protected override void RefreshBanner(BannerSection bannerSection)
        {
            if (IsUserAuthenticated.Equals(false))
            {
                return;
            }

            if (FeaturesFlagService.BannerInFavoritesSectionModule)
            {
                base.RefreshBanner(BannerSection.Favorites);
            }
        }

        /// <summary>
        /// Builds a one-item message collection from the "FavoriteListHeaderText" application
        /// resource and the list icon. If the key is missing, the cast yields a null message but
        /// the message is still shown.
        /// </summary>
        private void GetUserMessage()
        {
            ExcecuteFunc(() =>
            {
                Microsoft.Maui.Controls.Application.Current.Resources.TryGetValue("FavoriteListHeaderText", out var message);

                var messageItem = new UserMessage()
                {
                    Message = (string)message,
                    IconMesssage = ImageSource.FromFile("shopping_list.png")
                };

                UserMessagesCollection userMessage = new UserMessagesCollection
                {
                    messageItem
                };
               
                UserMessages = userMessage;
                HasUserMessages = true;
            });
        }

        #region Properties

        /// <summary>
        /// Unlike the other commands, this one also has a public setter.
        /// </summary>
        public ICommand ShowPopupCommand { get; set; }
        public ICommand SaveFavoriteListCommand { get; }
        public ICommand DeleteListCommand { get; }
        public ICommand EditListCommand { get; }
        public ICommand SelectFavoriteListCommand { get; }
        public ICommand AddListToCartCommand { get; }
        public bool IsPopupOpen { get => _isPopupOpen; set => SetProperty(ref _isPopupOpen, value); }
        public string ListName { get => _listName; set => SetProperty(ref _listName, value); }
        /// <summary>
        /// Null assignments are ignored, so once a list has been selected the property can never go
        /// back to null.
        /// </summary>
        public FavoriteListUI SelectedList { get => _selectedList; set { if (value is null) { return; } SetProperty(ref _selectedList, value); } }
        public bool IsFavoriteOptionsDisabled { get => _isFavoriteOptionsDisabled; set => SetProperty(ref _isFavoriteOptionsDisabled, value); }
        public bool IsAddListToCartDisabled { get => _isAddListToCartDisabled; set => SetProperty(ref _isAddListToCartDisabled, value); }

        /// <summary>
        /// Read-only reference; its contents are changed in place by Clear, AddRange, Add and
        /// Remove.
        /// </summary>
        public FavoriteListUICollection Items { get; } = new FavoriteListUICollection();

        #endregion

        private string _listName;
        private bool _isPopupOpen;
        /// <summary>
        /// True between EditList and the next ShowPopup; SaveList reads it to choose rename over
        /// create.
        /// </summary>
        private bool _isEditing;
        private FavoriteListUI _selectedList;
        private bool _isFavoriteOptionsDisabled;
        private bool _isAddListToCartDisabled;
        /// <summary>
        /// Busy flag for RefreshFavoriteList only, read and written through the lambdas passed to
        /// ExcecuteFuncAsync.
        /// </summary>
        private bool _isRefreshingFavoritesFromChangeAddressOrBranchOffice;
        /// <summary>
        /// Busy flag for RefreshList, kept separate from the change-refresh flag above.
        /// </summary>
        private bool _isProcessingFavoriteList = false;
    }
}
