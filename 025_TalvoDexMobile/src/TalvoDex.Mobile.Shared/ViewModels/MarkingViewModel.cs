/*
 * Drives a modal screen where the user attaches markings (a type, a position, a message or an
 * image) to one cart line and saves them into the shopping cart. Navigation must hand over the
 * selected order item before the view appears, because loading reads its product and quantity to
 * fetch the branch's marking configurations, the active predefined messages and how many units of
 * that product already carry markings. Picking a marking type fills positions from those cached
 * configurations, and picking an image stores it on the given marking. Saving validates counts and
 * required fields, prices each marking, appends the markings to the cart, sends the line again,
 * persists the cart and closes the modal.
 */
using Evmeria.Core.Api;
using Evmeria.Core.Extensions;
using Evmeria.Core.Mvvm;
using Evmeria.Mobile.Core.Enums;
using CommunityToolkit.Mvvm.ComponentModel;
using Controls.UserDialogs.Maui;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Core.Shared.Attributes;
using TalvoDex.Core.Shared.Enums;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Resources.Helpers;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Services.Constants;
using TalvoDex.Mobile.Services.Helpers;
using TalvoDex.Mobile.Shared.Helpers;
using TalvoDex.Mobile.Shared.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Constants = TalvoDex.Mobile.Services.Constants;

namespace TalvoDex.Mobile.Shared.ViewModels
{
    internal class MarkingViewModel : MarkingViewModelBase
    {
        #region Properties (5) 

        /// <summary>
        /// The markings being edited; loading replaces it with a new list holding one entry, and
        /// toggling IsRepeat resets it to a single entry of quantity 1.
        /// </summary>
        public ObservableList<MarkingPurchaseDTO> MarkingItems
        {
            get { return _markingItems; }
            set { SetProperty(ref _markingItems, value); }
        }

        /// <summary>
        /// Starts as the line's full quantity, then on appearing drops to the units not yet marked
        /// in the cart; with IsRepeat it becomes the quantity given to every marking on save.
        /// </summary>
        public int QuantityProducts
        {
            get { return _quantityProducts; }
            set { SetProperty(ref _quantityProducts, value); }
        }

        /// <summary>
        /// Defaults to true, so one marking is applied to all remaining units; any change
        /// notification rebuilds MarkingItems through the PropertyChanged handler.
        /// </summary>
        public bool IsRepeat
        {
            get { return _isRepeat; }
            set { SetProperty(ref _isRepeat, value); }
        }
        public CustomerActiveInformationDTO Customer { get; set; }

        public int RemainingMarkingMessageLength
        {
            // The getter returns the characters left, not the stored value: with a maximum of 100
            // and 30 stored, bindings read 70.
            get { return MarkingMessageMaxLength - _remainingMarkingMessageLength; }
            set { SetProperty(ref _remainingMarkingMessageLength, value); }
        }

        public string ImageName
        {
            get { return _imageName; }
            set { SetProperty(ref _imageName, value); }
        }

        public string ImageContent
        {
            get { return _imageContent; }
            set { SetProperty(ref _imageContent, value); }
        }

        public string Message
        {
            get { return _message; }
            set { SetProperty(ref _message, value); }
        }

        #endregion Properties 

        #region Attributes (5) 

        public ICommand CloseModalViewCommand { get; }
        public ICommand SaveInformationCommand { get; }
        public ICommand SelectImageCommand { get; }

        /// <summary>
        /// The three internal codes are read once per instance from the enum attributes and
        /// compared with each marking type's InternalCode on save to decide which content is
        /// required.
        /// </summary>
        private string BOTHMESSAGE = ObjectExtensions.GetCustomAttribute<BottleMarkingTypeInfoAttribute>(BottleMarkingTypeEnum.DEFAULTIMAGEANDMESSAGE, true).InternalCode;
        private string LEGENDMESSAGE = ObjectExtensions.GetCustomAttribute<BottleMarkingTypeInfoAttribute>(BottleMarkingTypeEnum.MESSAGE, true).InternalCode;
        private string IMAGEMESSAGE = ObjectExtensions.GetCustomAttribute<BottleMarkingTypeInfoAttribute>(BottleMarkingTypeEnum.IMAGE, true).InternalCode;

        private readonly IMarkingMessageService _markingMessageService;
        private readonly IMarkingPriceService _markingPriceService;
        private readonly ICustomerCacheService _customerCacheService;
        private readonly IMarkingBottleConfigurationService _markingBottleConfigurationService;
        private readonly IShoppingCartService _shoppingCartService;
        private OrderItemUI _product;
        private ObservableList<MarkingPurchaseDTO> _markingItems;
        private List<MarkingBottleConfigurationBase> _markingBottleConfigurations;
        private string _imageName;
        private int _quantityProducts;
        private int _remainingMarkingMessageLength;
        private string _imageContent;
        private string _message;
        /// <summary>
        /// True by default, so a freshly opened view is in repeat mode.
        /// </summary>
        private bool _isRepeat = true;
        #endregion Attributes 

        #region Constructors (1) 

        /// <summary>
        /// Services are injected; the navigation and device-alert services used below come from the
        /// base class.
        /// </summary>
        public MarkingViewModel(
                IShoppingCartService shoppingCartService,
                IMarkingMessageService markingMessageService,
                IMarkingPriceService markingPriceService,
                ICustomerCacheService customerCacheService,
                IMarkingSpecsService markingSpecsService,
                IMarkingSpecsTypeService markingSpecsTypeService,
                IMarkingBottleConfigurationService markingBottleConfigurationService,
                IRemoteSettingsCacheService settingsCacheService) : base(markingSpecsService, markingSpecsTypeService, settingsCacheService)
        {
            Title = "Marcar producto";
            _shoppingCartService = shoppingCartService;
            _markingMessageService = markingMessageService;
            _markingPriceService = markingPriceService;
            _customerCacheService = customerCacheService;
            _markingBottleConfigurationService = markingBottleConfigurationService;

            // Actions
            CloseModalViewCommand = new Command(async () => await _navigationService.PopModalAsync());
            SaveInformationCommand = new Command(async () => await SaveInformationAsync());
            SelectImageCommand = new Command<MarkingPurchaseDTO>(async (marking) => await SelectImageAsync(marking));
            // The view model listens to its own notifications so that changing IsRepeat from the
            // view resets the marking list.
            PropertyChanged += MarkingViewModel_PropertyChanged;
        }

        private void MarkingViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The property is matched by its literal name, so renaming IsRepeat would silently
            // stop the reset.
            if (e.PropertyName.Equals("IsRepeat"))
                MarkingRepeatProduct();
        }
        #endregion Constructors 

        #region Properties (1) 

        public ObservableList<MarkingTypeDTO> MarkingTypes { get; set; } = new ObservableList<MarkingTypeDTO>();

        public ObservableList<string> MarkingMessages { get; set; } = new ObservableList<string>();

        public ObservableList<MarkingPositionDTO> MarkingPositions { get; set; } = new ObservableList<MarkingPositionDTO>();
        #endregion Properties 

        #region Methods (5) 

        // Public Methods (4) 
        public override void NavigateParameters(INavigationParameters navigationParameters)
        {
            // This must run before OnViewAppearingAsync, which dereferences _product without a
            // null check.
            _product = navigationParameters.GetValue<OrderItemUI>(Constants.Variables.SelectedMarkingProduct);
            QuantityProducts = _product.Quantity;
        }

        public override async Task OnViewAppearingAsync()
        {
            await ExcecuteFuncAsync(async () =>
            {
                await base.OnViewAppearingAsync();

                // Configurations are branch-specific, so the current branch office is resolved
                // first and sent with the product id.
                var branchOffice = await CustomerHelper.GetBranchOfficeAsync();
                var response = await _markingBottleConfigurationService.GetConfigurationAsync(new MarkingBottleConfigurationRequestDTO
                {
                    BranchOfficeId = branchOffice.Id,
                    ProductId = _product.Product.ProductId.GetValueOrDefault(),
                });

                // The configuration list and MarkingTypes are only replaced on a successful
                // response; otherwise both keep their previous contents.
                if (!response.Data.HasErrors && response.Data.Payload.Successful)
                {
                    var configurations = response.Data.Payload.Entity.MarkingTypeCollection;
                    // Kept so GetPositionsByMarkingType can look up positions without another
                    // request.
                    _markingBottleConfigurations = configurations;

                    MarkingTypes.Clear();
                    foreach (var configuration in configurations)
                    {
                        MarkingTypes.Add(configuration.MarkingTypeInformation);
                    }
                }

                var responseMarkingMessages = await _markingMessageService.GetAllActivesAsync(new MarkingMessageRequestDTO());
                if (!responseMarkingMessages.Data.HasErrors && responseMarkingMessages.Data.Payload.Successful)
                {
                    var items = responseMarkingMessages.Data.Payload.EntityCollection.Select(x => x.Message);
                    MarkingMessages.Clear();
                    MarkingMessages.AddRange(items);
                }

                var markingItems = new ObservableList<MarkingPurchaseDTO>();

                // The single starting marking covers the whole line quantity until the user or
                // IsRepeat changes it.
                markingItems.Add(new MarkingPurchaseDTO { Quantity = _product.Quantity });
                MarkingItems = markingItems;

                // Sums the quantities of markings already in the cart for this product: a line of
                // 5 with 2 already marked leaves QuantityProducts at 3.
                int totalQuantityProductWithMark = ((await _shoppingCartService.GetAsync()) as PurchaseDTO).MarkingPurchaseCollection.Where(x => x.ProductBranchOfficeId == _product.Product.Id).Sum(x => x.Quantity);
                QuantityProducts = _product.Quantity - totalQuantityProductWithMark;

                Customer = _customerCacheService.Get();
            });
        }

        public void GetPositionsByMarkingType(MarkingTypeDTO markingType)
        {
            MarkingPositions.Clear();

            if (markingType != null)
            {
                // Matches by InternalCode rather than by reference, because the selected type may
                // be a different instance than the one held in the configuration.
                var currentConfig = _markingBottleConfigurations.Where(x => x.MarkingTypeInformation.InternalCode.Equals(markingType.InternalCode)).FirstOrDefault();
                MarkingPositions.AddRange(currentConfig.Positions);
            }
        }

        public void MarkingRepeatProduct()
        {
            // IsRepeat can change before loading has built MarkingItems, so the reset is skipped
            // then.
            if (MarkingItems == null)
                return;

            MarkingItems.Clear();
            MarkingItems.Add(new MarkingPurchaseDTO { Quantity = 1 });
        }

        // Private Methods (3) 

        private async Task SaveInformationAsync()
        {
            // Unlike SelectImageAsync, the processing callbacks here neither record nor report a
            // busy state, and the finally handler hides any HUD that Save showed.
            await ExcecuteFuncAsync(
                async () =>
                {
                    if (IsRepeat)
                    {
                        // In repeat mode every marking takes the unmarked count; ToList makes a
                        // copy so ForEach can be used on the observable list.
                        MarkingItems.ToList().ForEach(x => x.Quantity = QuantityProducts);
                    }

                    // The quantity check adds the new markings to those already in the cart: with
                    // a line of 5, 2 already marked and a new marking of 3, the total is 5 and
                    // passes, while 4 would fail.
                    var newQuantityProductWithMark = MarkingItems.Sum(x => x.Quantity);
                    var shoppingCart = await _shoppingCartService.GetAsync();
                    var totalQuantityProductWithMark = shoppingCart.MarkingPurchaseCollection
                        .Where(x => x.ProductBranchOfficeId == _product.Product.Id)
                        .Sum(x => x.Quantity) + newQuantityProductWithMark;

                    if (totalQuantityProductWithMark > _product.Quantity)
                    {
                        await _deviceCommunicatorService.PopupAlertAsync("Marcar producto", "El total de productos con marcación es mayor a la cantidad total del producto.");
                        return;
                    }

                    // Type and position are checked on every marking before any marking is
                    // changed, so these failures leave the list untouched.
                    if (MarkingItems.Any(x => x.MarkingType == null || x.MarkingType.Mark.IsNullOrEmpty()))
                    {
                        await _deviceCommunicatorService.PopupAlertAsync("Marcar producto", "Debes seleccionar un tipo de marcación.");
                        return;
                    }

                    if (MarkingItems.Any(x => x.MarkingPosition == null || x.MarkingPosition.Position.IsNullOrEmpty()))
                    {
                        await _deviceCommunicatorService.PopupAlertAsync("Marcar producto", "Debes seleccionar la posición del mensaje.");
                        return;
                    }

                    // All markings get the customer's first address id, or the default value when
                    // the customer has no addresses.
                    var customerAddressId = Customer.Addresses.Select(a => a.Id).FirstOrDefault();
                    foreach (var marking in MarkingItems)
                    {
                        // The single screen-level message is copied onto every marking before its
                        // type-specific checks run.
                        marking.Message = Message;

                        // Each type code demands its own content: both an image and a message,
                        // only a message, or only an image.
                        if (marking.MarkingType.InternalCode.Equals(BOTHMESSAGE))
                        {
                            if (marking.Message.IsNullOrEmpty() || !marking.Image)
                            {
                                await _deviceCommunicatorService.PopupAlertAsync("Marcar producto", "Debes seleccionar una imagen y escribir o seleccionar un mensaje predeterminado.");
                                // Returning inside the loop leaves markings handled earlier in
                                // this pass with their message, ids and cost already assigned.
                                return;
                            }
                        }

                        if (marking.MarkingType.InternalCode.Equals(LEGENDMESSAGE))
                        {
                            if (marking.Message.IsNullOrEmpty())
                            {
                                await _deviceCommunicatorService.PopupAlertAsync("Marcar producto", "Debes escribir o seleccionar un mensaje predeterminado.");
                                return;
                            }
                        }

                        if (marking.MarkingType.InternalCode.Equals(IMAGEMESSAGE))
                        {
                            if (!marking.Image)
                            {
                                await _deviceCommunicatorService.PopupAlertAsync("Marcar producto", "Debes seleccionar una imagen.");
                                return;
                            }
                        }

                        marking.MarkingTypeId = marking.MarkingType.Id;
                        marking.MarkingPositionId = marking.MarkingPosition.Id;
                        marking.ProductBranchOfficeId = _product.Product.Id;
                        marking.CustomerAddressId = customerAddressId;

                        // The price is fetched per marking type and multiplied by that marking's
                        // quantity: a price of 10 for 3 units gives a cost of 30; a missing
                        // payload keeps the price at 0.
                        var marckingPrice = await _markingPriceService.GetByMarkingTypeIdAsync(marking.MarkingType.Id);
                        if (!marckingPrice.Data.HasErrors)
                        {
                            decimal price = default(decimal);
                            if (marckingPrice.Data.Payload != null)
                                price = marckingPrice.Data.Payload.Price;
                            marking.MarkingCost = price * marking.Quantity;
                        }
                        else
                        {
                            await _deviceCommunicatorService.PopupAlertAsync("Marcar producto", "Algo pasó al registrar la información. inténtalo nuevamente.");
                            return;
                        }
                    }

                    // Units still unmarked after this save: with a line of 5, 2 marked before and
                    // 1 now, 2 remain and the user must confirm before saving.
                    var remainingProductsToBeTag = _product.Quantity - totalQuantityProductWithMark;
                    if (remainingProductsToBeTag > 0)
                    {
                        await _deviceCommunicatorService.PopupAlertAsync(
                            "Marcar producto",
                            $"Todavía tienes {remainingProductsToBeTag} productos pendientes por marcar o adjuntar imagen, deseas continuar?",
                            "Si",
                            "No",
                            AlertType.Confirm,
                            async () => { await Save(); }
                        );
                    }
                    else
                    {
                        await Save();
                    }
                },
                isProcessing => { },
                () => false,
                null,
                finallyHandler: () => UserDialogs.Instance.HideHud()
            );
        }
        private async Task SelectImageAsync(MarkingPurchaseDTO marking)
        {
            await ExcecuteFuncAsync(
                async () =>
                {
                    var file = await MediaPickerHelper.SelectFileAsync(new Microsoft.Maui.Storage.PickOptions { FileTypes = Microsoft.Maui.Storage.FilePickerFileType.Images });
                    if (file != null)
                    {
                        // A limit of zero or less disables the size check; otherwise a file of 600
                        // against a limit of 500 is rejected.
                        if (MarkingImageSize > 0 && file.Length > MarkingImageSize)
                        {
                            await _deviceCommunicatorService.PopupAlertAsync("Marcar producto", $"El tamaño de la imagen seleccionada es mayor al tamaño permitido ({MeasureHelper.GetMeasureName(MarkingImageSize)}).");
                            ImageContent = string.Empty;
                            return;
                        }

                        // The image flag is set only when the picked file has a name, and the save
                        // checks for image markings test this flag.
                        marking.Image = !file.FileName.IsNullOrEmpty();
                        marking.ImageName = file.FileName;
                        marking.ImageContentBase64 = file.FileBase64String;
                        marking.ImageSize = file.Length;
                        // The screen-level name and content always show the last image picked,
                        // whichever marking it was stored on.
                        ImageName = file.FileName;
                        ImageContent = file.FileBase64String;
                    }
                    else
                    {
                        // Cancelling the picker clears the preview but leaves the marking's stored
                        // image as it was.
                        ImageContent = string.Empty;
                    }
                },
                isProcessing => IsProcessing = isProcessing,
                () => IsProcessing,
                exception => ExceptionHandlerHelper.HandleConnectionException(exception)
            );
        }

        private async Task Save()
        {
            // The loading HUD shown here is hidden below after the cart is saved, and again by
            // SaveInformationAsync's finally handler.
            UserDialogs.Instance.ShowLoading("Guardando información.");
            // Se guarda la marcación en el carrito de compras
            var shoppingCart = await _shoppingCartService.GetAsync();
            ((PurchaseDTO)shoppingCart).MarkingPurchaseCollection.AddRange(MarkingItems);

            ((OrderDTO)shoppingCart).MarkingValue = ((PurchaseDTO)shoppingCart).MarkingPurchaseCollection.Sum(x => x.MarkingCost);

            // Every marking here carries this product's id, so each pass writes to the same cart
            // line, which ends up with the cost of the last marking.
            foreach (var marking in MarkingItems)
            {
                var item = ((OrderDTO)shoppingCart).Items.Where(x => x.Product.Id == marking.ProductBranchOfficeId).FirstOrDefault();
                item.MarkingValue = marking.MarkingCost;
            }

            // The line goes to the server again with its markings, which price them in the cart's total.
            await _shoppingCartService.AddItemAsync(_product.Quantity, _product.Product.Id, true);
            await _shoppingCartService.SaveAsync();
            UserDialogs.Instance.HideHud();

            // Subscribers registered for the marking view message are told the cart's markings
            // changed before the modal closes.
            MessagingCenter.Send(this, ViewNames.MarkingView);

            await _deviceCommunicatorService.PopupAlertAsync("Marcar producto", "Tu información ha sido guardada correctamente!.");
            await _navigationService.PopModalAsync();
        }
        #endregion Method
    }
}
