/*
 * Edits one existing marking entry of a shopping-cart product. NavigateParameters receives the
 * cart line and the marking record. OnViewAppearingAsync then loads the marking types for the
 * branch office and product, plus the active predefined messages, selects the type and position
 * that match the record, and copies the record's fields into bindable properties.
 * SelectImageCommand picks an image within the size limit. SaveInformationCommand validates the
 * choices for the selected marking type, and Save writes them back onto the record, prices it,
 * recalculates the cart totals, saves the cart and closes the modal. NavigateParameters must run
 * before the view appears, because both _product and MarkingItem are dereferenced there.
 */
using Evmeria.Core.Extensions;
using Evmeria.Core.Mvvm;
using CommunityToolkit.Mvvm.Input;


using Microsoft.Maui.Storage;

using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Resources.Helpers;
using TalvoDex.Mobile.Services.Constants;
using TalvoDex.Mobile.Shared.Helpers;
using TalvoDex.Mobile.Shared.Resources;

using ICommand = System.Windows.Input.ICommand;

using System.Windows.Input;

using Evmeria.Core.Api;
using Controls.UserDialogs.Maui;

using TalvoDex.Core.Shared.Attributes;
using TalvoDex.Core.Shared.Enums;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Services.Helpers;
using System.Threading.Tasks;
using Evmeria.Core.Network;


namespace TalvoDex.Mobile.Shared.ViewModels
{
    internal class MarkingEditViewModel:MarkingViewModelBase
    {

        #region Services
        #region Private Services
        /// <summary>
        /// Supplies the active predefined messages; only their text is kept, in MarkingMessages.
        /// </summary>
        private readonly IMarkingMessageService _markingMessageService;
        /// <summary>
        /// Queried in Save for the unit price of the selected marking type.
        /// </summary>
        private readonly IMarkingPriceService _markingPriceService;

        /// <summary>
        /// Returns the configurations for one product at one branch office; each pairs a marking
        /// type with the positions allowed for it.
        /// </summary>
        private readonly IMarkingBottleConfigurationService _markingBottleConfigurationService;
        #endregion
        #region Public Services
        /// <summary>
        /// Source of the cart that the quantity check reads and that Save recalculates and
        /// persists.
        /// </summary>
        private readonly IShoppingCartService _shoppingCartService;


        #endregion
        #endregion

        /// <summary>
        /// Three services go to the base class and the rest are kept here. Each command lambda only
        /// awaits its private method, which does its own busy, error and dialog handling through
        /// ExcecuteFuncAsync.
        /// </summary>
        public MarkingEditViewModel(IShoppingCartService shoppingCartService,
                                IMarkingMessageService markingMessageService,
                                IMarkingPriceService markingPriceService,
                                IMarkingSpecsService markingSpecsService,
                                IMarkingSpecsTypeService markingSpecsTypeService,
                                IMarkingBottleConfigurationService markingBottleConfigurationService,
                                IRemoteSettingsCacheService settingsCacheService
                                ) : base(markingSpecsService, markingSpecsTypeService,settingsCacheService)
        {
            this.Title = "Marcación";
            _shoppingCartService = shoppingCartService;
            _markingMessageService = markingMessageService;
            _markingPriceService = markingPriceService;
            _markingBottleConfigurationService = markingBottleConfigurationService;


            this.SaveInformationCommand = new Microsoft.Maui.Controls.Command(async () =>
            {
                await this.SaveInformationAsync();
            });
            this.SelectImageCommand = new Microsoft.Maui.Controls.Command(async () =>
            {
                await this.SelectImageAsync();
            });
        }

        /// <summary>
        /// QuantityProducts takes the cart line's total quantity, which SaveInformationAsync later
        /// uses as the upper bound for the units marked on this product.
        /// </summary>
        public override void NavigateParameters(INavigationParameters navigationParameters)
        {
            _product = navigationParameters.GetValue<OrderItemUI>(Variables.SelectedMarkingProduct);
            this.MarkingItem = navigationParameters.GetValue<MarkingPurchaseDTO>(Variables.EditMarkingProduct);
            this.QuantityProducts = _product.Quantity;
        }


        #region Properties
        /// <summary>
        /// The cart line being marked. Product.ProductId feeds the configuration request, and
        /// Product.Id is compared with each marking entry's ProductBranchOfficeId.
        /// </summary>
        private OrderItemUI _product;
        private MarkingPurchaseDTO _markingItem;
        private MarkingPositionDTO _markingPosition;
        private MarkingTypeDTO _markingType;
        private int _quantityProducts;
        private int _quantity;
        private int _remainingMarkingMessageLength;

        private string _imageName;
        private string _message;

        /// <summary>
        /// Configurations from the last successful load. The MarkingType setter looks up positions
        /// here, so a non-null type can only be set once this list is filled.
        /// </summary>
        private List<MarkingBottleConfigurationBase> _markingBottleConfigurations;
        public ObservableList<MarkingTypeDTO> MarkingTypes { get; set; } = new ObservableList<MarkingTypeDTO>( );

        /// <summary>
        /// Internal codes of the three bottle marking kinds, read from the enum attribute when each
        /// instance is built. They are compared with MarkingTypeDTO.InternalCode to choose the
        /// validation and cleanup rules.
        /// </summary>
        private string BOTHMESSAGE = BottleMarkingTypeEnum.BothMessage.GetCustomAttribute<BottleMarkingTypeInfoAttribute>( true ).InternalCode;
        private string LEGENDMESSAGE = BottleMarkingTypeEnum.LegendMessage.GetCustomAttribute<BottleMarkingTypeInfoAttribute>( true ).InternalCode;
        private string IMAGEMESSAGE = BottleMarkingTypeEnum.Image.GetCustomAttribute<BottleMarkingTypeInfoAttribute>( true ).InternalCode;


        public ObservableList<string> MarkingMessages { get; set; } = new ObservableList<string>( );

        public ObservableList<MarkingPositionDTO> MarkingPositions { get; set; } = new ObservableList<MarkingPositionDTO>();


        public ICommand SaveInformationCommand { get; }
        public ICommand SelectImageCommand { get; }


        public MarkingTypeDTO MarkingType
        {
            get => _markingType;
            set
            {
                // Cleared before the null check, so the positions shown disappear even when the
                // type is set to null.
                MarkingPositions.Clear( );

                if (value != null)
                {
                    // The value's code must match one of the loaded configurations, because the
                    // result is dereferenced on the next line.
                    var markingBottleConfiguration = _markingBottleConfigurations
                        .Where(x => x.MarkingTypeInformation.InternalCode.Equals(value.InternalCode))
                        .FirstOrDefault();

                    MarkingPositions.AddRange( markingBottleConfiguration.Positions );


                    // A legend-only type hides the image area. Any other type shows it only when
                    // the record already has an image name; otherwise HiddeImage keeps its
                    // previous value.
                    if (value.InternalCode.Equals( LEGENDMESSAGE ))
                    {
                        HiddeImage = true;
                    }
                    else if (!MarkingItem.ImageName.IsNullOrEmpty( ))
                    {
                        HiddeImage = false;
                    }

                    // An image-only type carries no message, so the message typed so far is
                    // dropped.
                    if (value.InternalCode.Equals( IMAGEMESSAGE ))
                    {
                        this.Message = string.Empty;
                    }

                }
                // Assigned last, so MarkingPositions is already rebuilt when the change
                // notification fires.
                SetProperty( ref _markingType, value );
            }
        }
        public MarkingPositionDTO MarkingPosition
        {
            get => _markingPosition;
            set
            {
                SetProperty( ref _markingPosition, value );
            }
        }
        public MarkingPurchaseDTO MarkingItem
        {
            get => _markingItem;
            set
            {
                SetProperty( ref _markingItem, value );
            }
        }
        public int QuantityProducts
        {
            get => _quantityProducts;
            set => SetProperty( ref _quantityProducts, value );
        }
        public int Quantity
        {
            get => _quantity;
            set => SetProperty( ref _quantity, value );
        }
        /// <summary>
        /// The stored field holds the characters used, and the getter reports what is left. For
        /// example, with MarkingMessageMaxLength 40, setting 12 makes the getter return 28.
        /// </summary>
        public int RemainingMarkingMessageLength
        {
            get
            {
                return MarkingMessageMaxLength - _remainingMarkingMessageLength;
            }
            set => SetProperty( ref _remainingMarkingMessageLength, value );
        }
        public string Message
        {
            get => _message;
            set
            {
                SetProperty( ref _message, value );
            }
        }
        public string ImageName
        {
            get => _imageName;
            set
            {
                SetProperty( ref _imageName, value );
            }
        }

        private bool _hiddeImage;
        /// <summary>
        /// True hides the image area. Only the MarkingType setter changes it.
        /// </summary>
        public bool HiddeImage
        {
            get => _hiddeImage;
            set => SetProperty( ref _hiddeImage, value );
        }

        private string _imageContent;
        public string ImageContent
        {
            get => _imageContent;
            set => SetProperty( ref _imageContent, value );
        }
        #endregion
        /// <summary>
        /// Last file picked in this session, or null. Save overwrites the record's image fields
        /// only when this is not null.
        /// </summary>
        private FileInformation _fileInformationImage;

        public override async Task OnViewAppearingAsync()
        {
            // Exceptions from any step go to ExceptionHandlerHelper.HandleException, so a failed
            // lookup stops the remaining assignments.
            await this.ExcecuteFuncAsync(async () =>
                            {
                                await base.OnViewAppearingAsync();

                                // The branch office id and the product id go into the
                                // configuration request. A null ProductId is sent as 0 through
                                // GetValueOrDefault.
                                var branchOffice = await CustomerHelper.GetBranchOfficeAsync();
                                //MarkingTypes
                                var bottleConfigurationResponse = await _markingBottleConfigurationService.GetConfigurationAsync(new MarkingBottleConfigurationRequestDTO()
                                {
                                    BranchOfficeId = branchOffice.Id,
                                    ProductId = _product.Product.ProductId.GetValueOrDefault()
                                });

                                // The configuration cache and MarkingTypes are replaced only when
                                // the response reports no errors and success; otherwise they keep
                                // their previous contents.
                                if (!bottleConfigurationResponse.Data.HasErrors &&
                                    bottleConfigurationResponse.Data.Payload.Successful)
                                {
                                    var list = bottleConfigurationResponse.Data.Payload.Entity.MarkingTypeCollection;
                                    _markingBottleConfigurations = list;
                                    this.MarkingTypes.Clear( );

                                    foreach (var bottleConfiguration in list)
                                    {
                                        this.MarkingTypes.Add( bottleConfiguration.MarkingTypeInformation );
                                    }

                                }

                                //MarkingMessages
                                var markingMessageResponse = await _markingMessageService.GetAllActivesAsync(new MarkingMessageRequestDTO());
                                // Same rule for messages: on a failed response MarkingMessages is
                                // left untouched.
                                if (!markingMessageResponse.Data.HasErrors &&
                                    markingMessageResponse.Data.Payload.Successful)
                                {
                                    var markingMessages = markingMessageResponse.Data.Payload.EntityCollection.Select(x => x.Message);
                                    this.MarkingMessages.Clear( );
                                    this.MarkingMessages.AddRange( markingMessages );

                                }

                                // The type must be set before the position, because its setter
                                // rebuilds MarkingPositions, which the position lookup searches.
                                // First throws when the record's type or position is not in the
                                // loaded lists.
                                this.MarkingType = MarkingTypes.First(x => x.Id == MarkingItem.MarkingType.Id);
                                this.MarkingPosition = MarkingPositions.First(x => x.Id == MarkingItem.MarkingPosition.Id);

                                // ImageContent takes the stored base64 content, so an existing
                                // image shows without being picked again.
                                this.ImageName = MarkingItem.ImageName;
                                Message = MarkingItem.Message;
                                Quantity = MarkingItem.Quantity;
                                ImageContent = MarkingItem.ImageContentBase64;
                            }, exception =>
                            {
                                ExceptionHandlerHelper.HandleException( exception );
                            }, null);


        }

        #region Methods
        private async Task SaveInformationAsync()
        {
            // Each failed check shows an alert and returns before the loading dialog opens. The
            // final callback passed to ExcecuteFuncAsync hides the loading dialog.
            await this.ExcecuteFuncAsync(async () =>
            {

                if (MarkingType == null)
                {
                    await _deviceCommunicatorService.PopupAlertAsync( "Marcación", "Debes seleccionar un tipo de marcación." );
                    return;
                }
                if (MarkingPosition == null)
                {
                    await _deviceCommunicatorService.PopupAlertAsync( "Marcación", "Debes seleccionar la posición del mensaje." );
                    return;
                }

                // Adds up the Quantity of every cart marking entry for this product as stored in
                // the cart. For example, with a product quantity of 10 and entries of 6 and 5, the
                // sum is 11 and saving is refused.
                var shoppingCart= await _shoppingCartService.GetAsync( );
                var markingSum= shoppingCart.MarkingPurchaseCollection
                    .Where(x=>x.ProductBranchOfficeId==_product.Product.Id)
                    .Sum(x=>x.Quantity);

                if (markingSum> QuantityProducts)
                {
                    await _deviceCommunicatorService.PopupAlertAsync( "Marcación", "El total de productos con marcación es mayor a la cantidad total del producto." );
                    return;
                }


                // Combined marking needs both a message and an image name.
                if (MarkingType.InternalCode.Equals( BOTHMESSAGE ))
                {
                    if (Message.IsNullOrEmpty( ) || ImageName.IsNullOrEmpty( ))
                    {
                        await _deviceCommunicatorService.PopupAlertAsync( "Marcación", "Debes seleccionar una imagen y escribir o seleccionar un mensaje predeterminado." );
                        return;
                    }
                }

                // Legend-only marking needs a message, whether typed or chosen from the predefined
                // ones.
                if (MarkingType.InternalCode.Equals( LEGENDMESSAGE ) && Message.IsNullOrEmpty( ))
                {
                    await _deviceCommunicatorService.PopupAlertAsync( "Marcación", "Debes escribir o seleccionar un mensaje predeterminado." );
                    return;
                }

                // Image-only marking needs an image name, which may come from the record or from a
                // new pick.
                if (MarkingType.InternalCode.Equals( IMAGEMESSAGE ) && ImageName.IsNullOrEmpty( ))
                {
                    await _deviceCommunicatorService.PopupAlertAsync( "Marcación", "Debes seleccionar una imagen." );
                    return;
                }

                // The dialog opens only after every validation has passed. Save hides it itself on
                // both its error path and its success path.
                UserDialogs.Instance.ShowLoading( "Guardando información.", MaskType.Black );
                await Save( );
            }, flag =>
            {
            }, ( ) => { return false; }, null
            , ( ) => { UserDialogs.Instance.HideHud( ); });
        }
        private async Task SelectImageAsync()
        {
            // IsProcessing serves as the busy flag through the second and third callbacks, and
            // connection errors go to HandleConnectionException.
            await this.ExcecuteFuncAsync(async () =>
            {
                var fileInfo = await MediaPickerHelper.SelectFileAsync(new PickOptions( )
                {
                    FileTypes = FilePickerFileType.Images
                });

                _fileInformationImage = fileInfo;
                if (_fileInformationImage != null)
                {
                    // A MarkingImageSize of zero or less means no limit. For example, with a limit
                    // of 1048576 bytes, a file of 2000000 bytes is rejected and all image state is
                    // cleared.
                    if (MarkingImageSize > 0 && _fileInformationImage.Length > MarkingImageSize)
                    {
                        await _deviceCommunicatorService.PopupAlertAsync( "Marcación", $"El tamaño de la imagen seleccionada es mayor al tamaño permitido ({MeasureHelper.GetMeasureName( MarkingImageSize )})." );
                        _fileInformationImage = null;
                        ImageContent = string.Empty;
                        ImageName = string.Empty;
                        return;
                    }

                    ImageContent = _fileInformationImage.FileBase64String;
                    ImageName = _fileInformationImage.FileName;
                }
                else
                {
                    // A cancelled pick also clears ImageName, so image-based types then fail
                    // validation until a new image is chosen.
                    ImageContent = string.Empty;
                    ImageName = string.Empty;
                }
            }, isProcessing => { IsProcessing = isProcessing; }, ( ) => { return IsProcessing; }, ExceptionHandlerHelper.HandleConnectionException, null );
        }

        private async Task Save()
        {

            // The edited values are copied onto the record before the type-specific cleanup, so
            // the cleanup always sees the final marking type.
            MarkingItem.MarkingPosition = MarkingPosition;
            MarkingItem.MarkingPositionId = MarkingPosition.Id;
            MarkingItem.MarkingType = MarkingType;
            MarkingItem.MarkingTypeId = MarkingType.Id;
            MarkingItem.Quantity = Quantity;
            MarkingItem.Message = Message;

            // The image fields are overwritten only for a newly picked file. Otherwise the record
            // keeps the image it had.
            if (_fileInformationImage != null)
            {

                // Image is true only when the picked file has a non-empty name.
                MarkingItem.Image = _fileInformationImage.FileName.IsNullOrEmpty( ) ? false : true;
                MarkingItem.ImageName = _fileInformationImage.FileName;

                MarkingItem.ImageContentBase64 = _fileInformationImage.FileBase64String;
                MarkingItem.ImageSize = _fileInformationImage.Length;
            }

            // Legend-only marking wipes every image field, even one picked just now.
            if (MarkingItem.MarkingType.InternalCode.Equals( LEGENDMESSAGE ))
            {
                MarkingItem.Image = false;
                MarkingItem.ImageName = string.Empty;
                MarkingItem.ImageSize = 0;
                MarkingItem.ImageContentBase64 = string.Empty;
            }

            if (MarkingItem.MarkingType.InternalCode.Equals( IMAGEMESSAGE ))
            {
                MarkingItem.Message = string.Empty;
            }

            // The cost is reset before the price query, so it stays 0 if the query fails.
            this.MarkingItem.MarkingCost = 0;
            var markingPriceResponse = await _markingPriceService.GetByMarkingTypeIdAsync(MarkingType.Id);
            // On error the dialog is hidden, an alert is shown, and the cart is not saved. The
            // record fields changed above stay changed in memory.
            if (!markingPriceResponse.Data.HasErrors)
            {

                // A response with no payload prices the marking at 0.
                decimal price = default(decimal);
                if (markingPriceResponse.Data.Payload != null)
                {
                    price = markingPriceResponse.Data.Payload.Price;
                }

                //Esto multiplica el precio de la marca por la cantidad de productos seleccionada.
                this.MarkingItem.MarkingCost = price * MarkingItem.Quantity;

            }
            else
            {
                UserDialogs.Instance.HideHud( );
                await _deviceCommunicatorService.PopupAlertAsync( "Marcación", "Algo pasó al registrar la información. inténtalo nuevamente." );
                return;
            }
            // The cart total for markings becomes the sum of MarkingCost over all marking entries.
            // For example, entries costing 10.00 and 4.50 give 14.50.
            var shoppingCart = await _shoppingCartService.GetAsync( );

            shoppingCart.MarkingValue = shoppingCart.MarkingPurchaseCollection.Sum(x => x.MarkingCost);

            // The matching cart line must exist, because the FirstOrDefault result is
            // dereferenced. Its MarkingValue gets this entry's cost only.
            shoppingCart.Items.Where(x=>x.Product.Id == MarkingItem.ProductBranchOfficeId).FirstOrDefault().MarkingValue = MarkingItem.MarkingCost;
            
            await _shoppingCartService.SaveAsync( );
            UserDialogs.Instance.HideHud( );

            // Subscribers are notified before the confirmation alert and before the modal closes.
            MessagingCenter.Send( this, ViewNames.MarkingEditView );
            await _deviceCommunicatorService.PopupAlertAsync( "Marcación", "Tu información ha sido guardada correctamente!." );
            await _navigationService.PopModalAsync( null );

        }


        #endregion
    }
}
