/*
 * Backs a store product detail screen: it turns navigation parameters and a server lookup into the
 * product, its image carousel, related products and a volume promotion table, then decides which
 * controls to show. OnViewAppearingAsync runs base appearing logic, then
 * GetProductCardDetailAsync, which maps the fetched detail back into Product and builds the
 * sections, and only then SetVisibleValues. The ids stored by NavigateParameters must be in place
 * before appearing, because the request is built from them and falls back to Guid.Empty. Adding to
 * the cart splits on the product type code "KD", which the code treats as a kit: kits are checked
 * against the quantities already in the cart and routed to the kit view, while other products use
 * the base add and then leave the page. The main and related quantity popups share
 * ProductQuantityEntryValue, and the related path also uses _selectedRelatedProduct, so each popup
 * is opened, then accepted or cancelled, before the other is used.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Mapper;
using TalvoDex.Mobile.Resources;
using TalvoDex.Mobile.Resources.Helpers;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Services.Constants;
using TalvoDex.Mobile.Services.Extensions;
using TalvoDex.Mobile.Services.Helpers;
using TalvoDex.Mobile.Shared.Helpers;
using TalvoDex.Mobile.Shared.Models;
using TalvoDex.Mobile.Shared.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Evmeria.Core.Extensions;
using Evmeria.Core.Mvvm;
using Evmeria.Mobile.Core.Helpers;
using Evmeria.Mobile.Core.Extensions;
using Evmeria.Mobile.Core.Enums;
using Evmeria.Core.Patterns;
using ExceptionHandlerHelper = TalvoDex.Mobile.Shared.Helpers.ExceptionHandlerHelper;

namespace TalvoDex.Mobile.Shared.ViewModels
{
    /// <summary>
    /// Contiene la lógica de enlace para la VistaProductoDetalle
    /// </summary>
    internal partial class ProductDetailViewModel : StoreViewModelBase
    {
        #region Variables

        /// <summary>
        /// Order item the page works on; after a successful fetch it is replaced by the item mapped
        /// from the server detail.
        /// </summary>
        private OrderItemUI _product;
        /// <summary>
        /// Name of the view this page was reached from, passed to every image tracking call.
        /// </summary>
        private string _navigateFrom;
        private bool _showProductNumericInput;
        private bool _showUnitMeasure;
        private bool _showProductPrice;
        private bool _showAddCartButton;
        /// <summary>
        /// Raised with a null sender by OpenProductNumericInputPopup, after the entry value has
        /// been seeded with the main product's quantity.
        /// </summary>
        public event EventHandler ProductNumericInputTapped;
        private ProductStoreCardDetailDTO _productCardDetail;
        /// <summary>
        /// Starts as an empty collection so the Clear and AddRange calls and TrackSlidedImage's
        /// indexer never work on a null collection.
        /// </summary>
        private ProductImageCollection _productCardDetailImages = [];
        private bool _showProductCardDetail;
        private bool _hasRelatedProducts;
        private RelatedProductStoreSectionUI _relatedProductSection;
        /// <summary>
        /// Shared by the main product popup and the related product popup; whichever popup was
        /// opened last decides what it holds.
        /// </summary>
        private double _productQuantityEntryValue;
        private ObservableList<UISuggestedPromotionRangeByVolumeDTO> _additionalInformationItems;
        private UISuggestedPromotionRangeByVolumeHeaderDTO _additionalInformationHeader1;
        private UISuggestedPromotionRangeByVolumeHeaderDTO _additionalInformationHeader2;
        private UISuggestedPromotionRangeByVolumeHeaderDTO _additionalInformationHeader3;
        private UISuggestedPromotionRangeByVolumeHeaderDTO _additionalInformationHeader4;
        private bool _hasAdditionalInformation;
        private RelatedProductStoreSectionUI _promotionRelatedProductSection;
        private bool _hasPromotionRelatedProducts;
        private string _signUpButtonLabelText;
        /// <summary>
        /// Related card whose popup is open; set on open, read when that popup is accepted, cleared
        /// when it is cancelled.
        /// </summary>
        private RelatedProductStoreCardUI _selectedRelatedProduct;

        private readonly IRemoteSettingsCacheService _settingsCacheService;

        /// <summary>
        /// Raised with a null sender after _selectedRelatedProduct and the entry value have been
        /// set for a related card.
        /// </summary>
        public event EventHandler RelatedProductNumericInputTapped;

        #endregion Variables

        #region Commands

        public ICommand RelatedProductTappedCommand { get; }
        public ICommand OpenProductNumericInputPopupCommand { get; }
        public ICommand OpenRelatedProductNumericInputPopupCommand { get; }

        #endregion Commands

        #region Funciones

        /// <summary>
        /// Constructor
        /// </summary>
        public ProductDetailViewModel(IShoppingCartService shoppingCartService, IFavoriteListModel favoriteListModel,
            IProductCatalogModel productCatalogModel, IApplicationMonitoringService applicationMonitoringService,
            ICustomerAddressService customerAddressService, ICustomerCacheService customerCacheService,
            Evmeria.Core.FrontOffice.Interfaces.ISecurityService securityService, IAccountCacheService accountCacheService,
            IInventoryService inventoryService, IGeographicLocationService geographicLocationService,
            IBranchOfficeService branchOfficeService, ICustomerNotificationService customerNotificationService,
            IRemoteSettingsCacheService settingsCacheService, IStrategyService strategyService,
            ICouponsService couponsService) : base(shoppingCartService, favoriteListModel, productCatalogModel, applicationMonitoringService,
                                        customerAddressService, customerCacheService, securityService, accountCacheService, inventoryService,
                                        geographicLocationService, branchOfficeService, customerNotificationService, strategyService, couponsService)
        {
            // Title is also used as the heading of the quantity validation alerts and the kit
            // question alert.
            Title = "Detalle del Producto";
            _settingsCacheService = settingsCacheService;

            // The command runs the async handler without awaiting it;
            // ShowRelatedProductDetailsAsync does its own exception handling through
            // ExcecuteFuncAsync.
            RelatedProductTappedCommand = new Command<RelatedProductStoreCardUI>(async (productCard) => await ShowRelatedProductDetailsAsync(productCard));
            OpenProductNumericInputPopupCommand = new Command(OpenProductNumericInputPopup);
            OpenRelatedProductNumericInputPopupCommand = new Command<RelatedProductStoreCardUI>(OpenRelatedProductNumericInputPopup);
        }

        /// <inheritdoc/>
        public async override Task OnViewAppearingAsync()
        {
            // Base appearing logic is wrapped so a connection failure there goes to the connection
            // handler and the product detail is still requested.
            await ExcecuteFuncAsync(() => base.OnViewAppearingAsync(), exception => ExceptionHandlerHelper.HandleConnectionException(exception));

            // Has to finish before SetVisibleValues, because every visibility rule reads
            // ProductCardDetail.
            await GetProductCardDetailAsync();
            // Runs whether or not the fetch succeeded, so the sign-up label is set even when the
            // detail fails to load.
            SetSingUpButtonLabel();

            // If no detail has ever loaded, ProductCardDetail is null, and SetVisibleValues would
            // dereference it, so the flags keep their previous values.
            if (ProductCardDetail.IsNull())
            {
                return;
            }

            SetVisibleValues();
        }

        /// <inheritdoc/>
        public override void NavigateParameters(INavigationParameters navigationParameters)
        {
            base.NavigateParameters(navigationParameters);

            // The product can arrive in three ways: a full order item, a product branch office id,
            // or a product id. GetProductBranchOfficeId and GetProductId choose among them when
            // the request is built.
            Product = navigationParameters.GetValue<OrderItemUI>(Variables.SelectedProduct);
            ProductBranchOfficeNavigationId = navigationParameters.GetValue<Guid?>(Variables.SelectedProductBranchOfficeId);
            ProductNavigationId = navigationParameters.GetValue<Guid?>(Variables.SelectedProductId);

            // Stored for the image tracking calls, which report the view the user came from.
            _navigateFrom = navigationParameters.NavigateFrom;
        }

        /// <summary>
        /// Establece los elementos visibles en todo el Sistema
        /// </summary>
        private void SetVisibleValues()
        {
            //Especifica la visibilidad del ProductNumericInput y del Botón de Añadir al Carro
            if (ProductCardDetail!.HasSoldOutInformation || HideAddCartButton)
            {
                // A sold-out product or the base HideAddCartButton flag hides both the quantity
                // input and the add button.
                ShowProductNumericInput = false;
                ShowAddCartButton = false;
            }
            else
            {
                ShowProductNumericInput = true;
                ShowAddCartButton = true;
            }

            //Especifica la visibilidad del UnitMeasure y del ProductPrice
            if (HideProductPrice)
            {
                // HideProductPrice hides the unit of measure and the price together, independently
                // of the cart controls.
                ShowUnitMeasure = false;
                ShowProductPrice = false;
            }
            else
            {
                ShowUnitMeasure = true;
                ShowProductPrice = true;
            }

            //Valida si el tipo de producto es KIT
            if (ProductCardDetail!.ProductDetailInformation!.ProductTypeReferenceCode.IsNotNullOrEmpty() && ProductCardDetail.ProductDetailInformation.ProductTypeReferenceCode.Equals("KD"))
            {
                // Runs after the two general rules, so for a kit it overrides them; the add button
                // keeps whatever the sold-out rule gave it. Example: a kit that is not sold out,
                // with prices allowed, ends with the add button shown and the input, price and
                // unit hidden.
                ShowProductNumericInput = false;
                ShowProductPrice = false;   
                ShowUnitMeasure = false;
            }
        }

        #region Add to Shopping Cart

        /// <summary>
        /// Método encargado de agregar un producto al carro de compras
        /// </summary>
        /// <param name="orderItem">El producto que desea agregar al carro</param>
        protected override async Task AddProductAsync(OrderItemUI orderItem)
        {
            //Valida si el producto es de tipo KIT
            if (ProductCardDetail!.ProductDetailInformation!.ProductTypeReferenceCode.IsNotNullOrEmpty() && ProductCardDetail.ProductDetailInformation.ProductTypeReferenceCode.Equals("KD"))
            {
                
                //Valida si ya existe un KIT en el carro
                IEnumerable<OrderItemDTO> kitProducts = (await GetShoppingCartAsync()).Items.Where(i => i.Product.Id.Equals(ProductCardDetail.ProductDetailInformation.ProductBranchOfficeId) && i.ProductType.Equals("KD"));

                // Finds cart lines for this same kit by matching the line's product id against the
                // detail's ProductBranchOfficeId and requiring type "KD".
                if (kitProducts is not null &&
                    kitProducts.Count() > 0)
                {
                    // Several lines for the same kit are added together. Example: two lines of 1
                    // give a quantity of 2, which with CustomerLimit 2 triggers the limit alert.
                    int quantity = kitProducts.Sum(i => i.Quantity);

                    //Pregunta si desea añadir otro KIT
                    if (ProductCardDetail.ProductDetailInformation.CustomerLimit > 0 && quantity >= ProductCardDetail.ProductDetailInformation.CustomerLimit)
                    {
                        // CustomerLimit is tested first, and a value of 0 means it is not applied;
                        // when it is reached, the alert shows CustomerLimit and MaxQuantity is not
                        // looked at.
                        await _deviceCommunicatorService.PopupAlertAsync(AppResources.ShoppingCart_AlertTitle, string.Format(AppResources.ShoppingCart_MaxQuantity_ValidationMessage, ProductCardDetail.ProductDetailInformation.CustomerLimit));
                    }
                    else if(ProductCardDetail.ProductDetailInformation.MaxQuantity > 0 && quantity >= ProductCardDetail.ProductDetailInformation.MaxQuantity)
                    {
                        // MaxQuantity is applied only when it is positive and the customer limit
                        // did not already stop the add.
                        await _deviceCommunicatorService.PopupAlertAsync(AppResources.ShoppingCart_AlertTitle, string.Format(AppResources.ShoppingCart_MaxQuantity_ValidationMessage, ProductCardDetail.ProductDetailInformation.MaxQuantity));
                    }
                    else
                    {
                        // The kit is below its limits but already in the cart, so the user is
                        // asked first; only the accept callback goes on to the kit view, and
                        // cancelling does nothing.
                        await _deviceCommunicatorService.PopupAlertAsync(title: Title,
                                message: AppResources.KitProduct_AddKitValidationMessage,
                                acceptButtonText: "Aceptar",
                                cancelButtonText: "Cancelar",
                                alertType: AlertType.Question,
                                acceptCallback: async () => await NavigateToProductKitView(orderItem),
                                textAlignment: Microsoft.Maui.TextAlignment.Center);
                    }
                }
                else
                {
                    // No matching kit is in the cart, so the kit view opens with no question.
                    await NavigateToProductKitView(orderItem);
                }
            }
            else
            {
                //Valida si el producto es un producto normal
                await base.AddProductAsync(orderItem);
                // After the base add, the page waits half a second and then pops itself off the
                // navigation stack, returning to the previous page.
                await Task.Delay(500);
                await _navigationService.PopAsync();
            }
        }

        #endregion Add to Shopping Cart

        /// <summary>
        /// Muestra la vista detalle de la imagen
        /// </summary>
        public void ShowProductImageViewer(ProductImage productImage)
        {
            // Tracks the tapped image with the source view and the current product, then opens the
            // image viewer modally without awaiting the navigation; Product must be set, because
            // Product.Product is dereferenced.
            ExcecuteFunc(() =>
            {
                _applicationMonitoringService.TrackProductImage(ViewNames.ImageDetailViewerView,
                    _navigateFrom, Product!.Product, productImage);
                _ = _navigationService.NavigateToModalAsync(ViewNames.ImageDetailViewerView,
                    new NavigationParameters
                    {
                        { Variables.SelectedDetailImage, productImage }
                    }, false);
            });
        }

        /// <summary>
        /// Rastrea las imágenes deslizadas en el carrusel de imagenes.
        /// </summary>
        /// <param name="imageIndex">El índice de la imagen que se desea rastrear.</param>
        public void TrackSlidedImage(int imageIndex)
        {
            // The carousel reports a position, which is used directly as an index into
            // ProductCardDetailImages; an index outside the collection throws inside the wrapped
            // action, which is given the connection exception handler.
            ExcecuteFunc(() =>
            {
                // The indexes match because SetProductCardDetailImages gives each image its
                // 0-based position in this collection.
                var image = ProductCardDetailImages[imageIndex];
                _applicationMonitoringService.TrackProductImage(ViewNames.ProductDetailView,
                    _navigateFrom, Product!.Product, image);
            }, exception => ExceptionHandlerHelper.HandleConnectionException(exception));
        }

        /// <summary>
        /// Obtener el Detalle del Producto de Tienda
        /// </summary>
        private Task GetProductCardDetailAsync() => ExcecuteFuncAsync(async () =>
        {
            // The customer's current address id goes into the request alongside the product and
            // branch office ids.
            var address = await CustomerHelper.GetAddressAsync();

            // Either product identifier may be Guid.Empty, depending on how the page was reached,
            // and BranchOfficeId is Guid.Empty for signed-in users.
            var response = await _inventoryService
                .StoreGetProductCardDetailAsync(new ProductStoreCardDetailRequestDTO
                {
                    ProductBranchOfficeId = GetProductBranchOfficeId(),
                    CustomerAddressId = address.Id,
                    ProductId = GetProductId(),
                    BranchOfficeId = await GetBranchOfficeIdAsync()
                }); ;

            // On an invalid response the user gets the server message, or the fallback text, and
            // the method returns; ShowProductCardDetail then stays as it was and ProductCardDetail
            // keeps its previous value.
            if (response.IsValidResponse().Equals(false))
            {
                // Lines of the server message are joined with Environment.NewLine; the Spanish
                // sentence is the default text used when the server gives none.
                await _deviceCommunicatorService.PopupAlertAsync("Detalle del Producto", response.GetUserMessageWithWildcard(
                    "Ocurrió un error al momento de obtener el detalle del producto, por favor inténtalo nuevamente", Environment.NewLine));

                return;
            }

            // Order matters: Product is rebuilt from the server data so later adds and tracking
            // use it, the image and section builders all read ProductCardDetail, and
            // ShowProductCardDetail is set last so the card appears only after every section is
            // ready.
            ProductCardDetail = response.Data!.Payload!.Entity;
            Product = ProductMapper.ToOrderItemUI(ProductCardDetail, TalvoDex.Mobile.Resources.Helpers.ResourceHelper.PrimaryColor);
            SetProductCardDetailImages();
            await SetRelatedProductsAsync();
            await SetAdditionalInformationAsync();
            ShowProductCardDetail = true;
        }, exception => _deviceCommunicatorService.PopupAlertAsync("Detalle del Producto", "Ocurrió un error al momento de obtener el detalle del producto, por favor inténtalo nuevamente"));

        /// <summary>
        /// Signed-in users send Guid.Empty; anonymous users send the branch office chosen through
        /// CustomerHelper.
        /// </summary>
        private async Task<Guid> GetBranchOfficeIdAsync()
        {
            var branchOfficeId = Guid.Empty;

            if (IsUserAuthenticated.Equals(false))
            {
                var branchOffice = await CustomerHelper.GetBranchOfficeAsync();
                branchOfficeId = branchOffice.Id;
            }

            return branchOfficeId;
        }

        /// <summary>
        /// Returns the product id passed in navigation, or Guid.Empty when none was passed.
        /// </summary>
        private Guid GetProductId()
        {
            return ProductNavigationId.IsNotNull() ? ProductNavigationId!.Value : Guid.Empty;
        }

        /// <summary>
        /// Método que te retorna el ProductBranchOfficeId para esta vista. Ya
        /// que no toda la navegación es a partir desde la tarjeta de producto.
        /// </summary>
        private Guid GetProductBranchOfficeId()
        {
            // A navigated branch office id is used only when no order item exists. After the first
            // successful fetch Product is set from the mapping, so later appearances send
            // Product.Product.Id instead.
            if (Product.IsNull() && ProductBranchOfficeNavigationId.IsNotNull())
            {
                return ProductBranchOfficeNavigationId!.Value;
            }

            // Example: arriving with only a product id leaves both Product and the branch office
            // id null, so Guid.Empty is sent and the server has to identify the product by
            // ProductId.
            return Product.IsNotNull() ? Product!.Product.Id : Guid.Empty;
        }

        /// <summary>
        /// Obtiene y carga las imágenes del detalle del Producto
        /// </summary>
        private void SetProductCardDetailImages()
        {
            // Returns, keeping the current images, when there is no detail, no media, or no media
            // entry marked as an image. Once at least one entry is an image, every media entry is
            // added, not only the images.
            if (ProductCardDetail is null || ProductCardDetail.MediaInformation.Any().Equals(false) || ProductCardDetail.MediaInformation.Any(x => x.IsImage.Equals(true)).Equals(false))
            {
                return;
            }

            var productImageCollection = new ProductImageCollection();
            foreach (var image in ProductCardDetail.MediaInformation)
            {
                // The file name is taken from the URL and becomes the image's name; the loading
                // and error placeholders come from app settings and are the same for every image.
                var imageName = System.IO.Path.GetFileName(image.Url);
                var uri = image.Url;
                var loadingUri = AppSettingsHelper.LoadingImageUrl;
                var errorUri = AppSettingsHelper.ErrorImageUrl;

                // Count is read before the add, so positions run 0, 1, 2 and match the indexes
                // TrackSlidedImage receives.
                productImageCollection!.Add(new ProductImage(imageName, uri, loadingUri, errorUri, productImageCollection.Count));
            }

            // Clearing and refilling keeps the same collection instance, so a view bound to it
            // sees the change without the property being replaced.
            ProductCardDetailImages!.Clear();
            ProductCardDetailImages!.AddRange(productImageCollection);
        }

        /// <summary>
        /// Establece la colección de productos relacionados
        /// </summary>
        private async Task SetRelatedProductsAsync()
        {
            // A null or empty related list clears the section in the else branch, so a reload
            // never shows stale recommendations.
            if (ProductCardDetail is not null && ProductCardDetail.RelatedProduct is not null && ProductCardDetail.RelatedProduct.Any())
            {
                var relatedProductCollection = ProductMapper.RelatedProductToRelatedProductStoreCardUICollection(ProductCardDetail.RelatedProduct);
                var shoppingCart = await _shoppingCartService.GetAsync();

                foreach (var relatedProduct in relatedProductCollection)
                {
                    // The cart is looked up by the card's ProductBranchOfficeId; a card found in
                    // the cart shows the cart quantity, and any other card keeps the mapper's
                    // default.
                    var item = shoppingCart.Items[relatedProduct.RelatedProductInformation.ProductBranchOfficeId];
                    if (item is not null)
                    {
                        relatedProduct.ItemQuantity = item.Quantity;
                    }
                }

                RelatedProductSection = new RelatedProductStoreSectionUI
                {
                    Title = "Productos Recomendados",
                    RelatedProductStoreCardCollection = relatedProductCollection
                };

                // Each load builds a new section, so this subscription is attached to the new
                // collection; the handler lives on this view model.
                RelatedProductSection.RelatedProductStoreCardCollection.ItemChanged += RelatedProductSectionProductStoreCardCollection_ItemChanged;

                HasRelatedProducts = true;
            }
            else
            {
                // The section is set to null together with its flag.
                RelatedProductSection = null;
                HasRelatedProducts = false;
            }
        }

        /// <summary>
        /// Establece la colección de información adicional
        /// </summary>
        private async Task SetAdditionalInformationAsync()
        {
            // The table is built only when there is at least one header and at least one row; if
            // either is missing the whole promotion block is hidden.
            if (
                ProductCardDetail is not null &&
                ProductCardDetail.SuggestedPromotionSection is not null &&
                ProductCardDetail.SuggestedPromotionSection.RangeByVolumeTableHeader is not null &&
                ProductCardDetail.SuggestedPromotionSection.RangeByVolumeTableHeader.Count > 0 &&
                ProductCardDetail.SuggestedPromotionSection.RangeByVolumeTable is not null &&
                ProductCardDetail.SuggestedPromotionSection.RangeByVolumeTable.Count > 0
               )
            {
                var suggestedPromotionSection = ProductCardDetail.SuggestedPromotionSection;

                //Set Headers
                AdditionalInformationHeader1 = suggestedPromotionSection.RangeByVolumeTableHeader.FirstOrDefault(x => x.Position.Equals(0));
                AdditionalInformationHeader2 = suggestedPromotionSection.RangeByVolumeTableHeader.FirstOrDefault(x => x.Position.Equals(1));
                AdditionalInformationHeader3 = suggestedPromotionSection.RangeByVolumeTableHeader.FirstOrDefault(x => x.Position.Equals(2));
                AdditionalInformationHeader4 = suggestedPromotionSection.RangeByVolumeTableHeader.FirstOrDefault(x => x.Position.Equals(3));

                //Set Items
                AdditionalInformationItems = [];
                AdditionalInformationItems.AddRange(suggestedPromotionSection.RangeByVolumeTable);

                HasAdditionalInformation = true;

                //Set Promotion Related Product
                var promotionRelatedProductCollection = ProductMapper.PromotionRelatedProductToRelatedProductCardUICollection(suggestedPromotionSection.PromotionRelatedProductCollection);
                var shoppingCart = await _shoppingCartService.GetAsync();

                foreach (var relatedProduct in promotionRelatedProductCollection)
                {
                    var item = shoppingCart.Items[relatedProduct.RelatedProductInformation.ProductBranchOfficeId];
                    if (item is not null)
                    {
                        relatedProduct.ItemQuantity = item.Quantity;
                    }
                }

                // The promotion section is still built when the collection is empty; only this
                // flag says whether it has cards to show.
                HasPromotionRelatedProducts = promotionRelatedProductCollection.Any();

                PromotionRelatedProductSection = new RelatedProductStoreSectionUI
                {
                    Title = suggestedPromotionSection.PromotionRelatedProductTitle,
                    RelatedProductStoreCardCollection = promotionRelatedProductCollection
                };

                PromotionRelatedProductSection.RelatedProductStoreCardCollection.ItemChanged += PromotionRelatedProductSectionProductStoreCardCollection_ItemChanged;
            }
            else
            {
                // Only the flag is reset, so headers, rows and the promotion section from an
                // earlier load stay in their properties.
                HasAdditionalInformation = false;
            }
        }

        /// <inheritdoc/>
        protected override async Task AddProductCardAsync(RelatedProductStoreCardUI productCard, string? source = null, bool overrideQuantity = false, bool fromNumericInput = false)
        {
            // The caller's source is ignored and "RelatedProduct" is always passed, so every card
            // add from this page is reported with that source.
            await base.AddProductCardAsync(productCard, source: "RelatedProduct", overrideQuantity, fromNumericInput);
        }

        /// <summary>
        /// Muestra el detalle del producto relacionado
        /// </summary>
        private async Task ShowRelatedProductDetailsAsync(RelatedProductStoreCardUI productCard) => await ExcecuteFuncAsync(async () =>
        {
            // The related card becomes a new order item with quantity 1, and it is opened with the
            // current Product as the item it was reached from.
            var relatedProduct = new OrderItemUI(ProductMapper.ToProductUI(productCard))
            {
                Quantity = 1
            };

            await ShowProductDetails("RelatedProduct", relatedProduct, Product);
        });

        /// <summary>
        /// Navega a la vista del producto de tipo KIT
        /// </summary>
        private async Task NavigateToProductKitView(OrderItemUI orderItem) => await ExcecuteFuncAsync(async () =>
        {
            // The add is tracked with the incoming item, but the kit view receives only the branch
            // office id and name taken from the loaded detail.
            _applicationMonitoringService.TrackAddingProduct(orderItem.Product, ViewName);

            var orderItemProduct = new ProductInformationUI
            {
                ProductBranchOfficeId = ProductCardDetail!.ProductDetailInformation!.ProductBranchOfficeId,
                Name = ProductCardDetail.ProductDetailInformation.Name
            };

            await base.NavigateToProductKitView(orderItemProduct);
        }, exception => ExceptionHandlerHelper.HandleConnectionException(exception));

        #region Quantity Entry

        /// <summary>
        /// Abre cuadro para ingresar la cantidad de producto
        /// </summary>
        private void OpenProductNumericInputPopup()
        {
            // Seeds the popup with the main product's current quantity; Product must already be
            // set.
            ProductQuantityEntryValue = Product!.ItemQuantity;
            ProductNumericInputTapped?.Invoke(null, new EventArgs());
        }

        /// <summary>
        /// Abre cuadro para ingresar la cantidad de producto
        /// </summary>
        private void OpenRelatedProductNumericInputPopup(RelatedProductStoreCardUI relatedProduct)
        {
            // Remembered so RelatedQuantityEntryAcceptButtonAsync knows which card to update.
            _selectedRelatedProduct = relatedProduct;
            ProductQuantityEntryValue = _selectedRelatedProduct.ItemQuantity;
            RelatedProductNumericInputTapped?.Invoke(null, new EventArgs());
        }

        /// <summary>
        /// Valida si el entry se aceptó
        /// </summary>
        public async Task QuantityEntryAcceptButtonAsync()
        {
            // Zero and negative entries are rejected. Example: with MaxQuantity 10, an entry of 12
            // shows an alert with 10; with MaxQuantity 0 every positive entry is rejected.
            if (ProductQuantityEntryValue <= 0)
            {
                await _deviceCommunicatorService.PopupAlertAsync(Title, string.Format(AppResources.ShoppingCart_MinQuantity_ValidationMessage, "0"));
            }
            else if (ProductQuantityEntryValue > ProductCardDetail!.ProductDetailInformation.MaxQuantity)
            {
                await _deviceCommunicatorService.PopupAlertAsync(Title, string.Format(AppResources.ShoppingCart_MaxQuantity_ValidationMessage, ProductCardDetail.ProductDetailInformation.MaxQuantity));
            }
            else
            {
                // The accepted quantity goes onto Product and through this class's
                // AddProductAsync, so a kit takes the kit path and any other product is added and
                // the page popped.
                Product!.ItemQuantity = ProductQuantityEntryValue;
                await AddProductAsync(Product);
            }
        }

        /// <summary>
        /// Valida si el entry se aceptó
        /// </summary>
        public async Task RelatedQuantityEntryAcceptButtonAsync()
        {
            // Uses the same bounds as the main popup, but reads the selected card's own
            // MaxQuantity.
            if (ProductQuantityEntryValue <= 0)
            {
                await _deviceCommunicatorService.PopupAlertAsync(Title, string.Format(AppResources.ShoppingCart_MinQuantity_ValidationMessage, "0"));
            }
            else if (ProductQuantityEntryValue > _selectedRelatedProduct.RelatedProductInformation.MaxQuantity)
            {
                await _deviceCommunicatorService.PopupAlertAsync(Title, string.Format(AppResources.ShoppingCart_MaxQuantity_ValidationMessage, _selectedRelatedProduct.RelatedProductInformation.MaxQuantity));
            }
            else
            {
                // Only the card's quantity changes here; no cart call is made in this method, and
                // the selection is not cleared.
                _selectedRelatedProduct.ItemQuantity = ProductQuantityEntryValue;
            }
        }

        /// <summary>
        /// Cancela la ventada del entry
        /// </summary>
        public void QuantityEntryCancelButton()
        {
            // Clears only the related selection; ProductQuantityEntryValue keeps the last value
            // until a popup seeds it again.
            _selectedRelatedProduct = null;
        }

        private void SetSingUpButtonLabel()
        {
            // The remote setting is used when it has text; otherwise the label comes from the
            // "SingUpButtonLabelText" resource.
            SingUpButtonLabelText = _settingsCacheService.LabelSignUpAtProductButton.IsNullOrEmpty() ? Evmeria.Mobile.Core.Helpers.ResourceHelper.Get<string>("SingUpButtonLabelText") : _settingsCacheService.LabelSignUpAtProductButton;
        }

        #endregion Quantity Entry

        #endregion Funciones

        #region Properties

        /// <summary>
        /// La orden del producto desde la vista
        /// </summary>
        public OrderItemUI Product
        {
            // Setting it raises the change notification, which also happens when the fetch
            // replaces it with the mapped item.
            get => _product;
            set => SetProperty(ref _product, value);
        }

        /// <summary>
        /// Para nivear al producto detalle, ya que desde el producto
        /// catalogo tengo un ProductBranchOfficeId en vez de la orden/producto
        /// </summary>
        public Guid? ProductBranchOfficeNavigationId { get; private set; }

        /// <summary>
        /// Para nivear al producto detalle, ya que desde el producto
        /// catalogo tengo un ProductBranchOfficeId en vez de la orden/producto
        /// </summary>
        public Guid? ProductNavigationId { get; private set; }

        /// <summary>
        /// Valor booleano para mostrar/ocultar el ProductNumericInput.
        /// </summary>
        public bool ShowProductNumericInput
        {
            get => _showProductNumericInput;
            set => SetProperty(ref _showProductNumericInput, value);
        }

        /// <summary>
        /// Valor booleano para mostrar/ocultar la Unidad de Medida del
        /// producto.
        /// </summary>
        public bool ShowUnitMeasure
        {
            get => _showUnitMeasure;
            set => SetProperty(ref _showUnitMeasure, value);
        }

        /// <summary>
        /// Valor booleano para mostrar/ocultar el Precio del Producto.
        /// </summary>
        public bool ShowProductPrice
        {
            get => _showProductPrice;
            set => SetProperty(ref _showProductPrice, value);
        }

        /// <summary>
        /// Valor booleano para mostrar/ocultar el botón de añadir al
        /// carro.
        /// </summary>
        public bool ShowAddCartButton
        {
            get => _showAddCartButton;
            set => SetProperty(ref _showAddCartButton, value);
        }

        /// <summary>
        /// Objeto que contiene el Detalle del Producto de Tienda
        /// </summary>
        public ProductStoreCardDetailDTO ProductCardDetail
        {
            // Null until the first successful fetch; SetVisibleValues, AddProductAsync and the kit
            // navigation all dereference it.
            get => _productCardDetail;
            set => SetProperty(ref _productCardDetail, value);
        }

        /// <summary>
        /// Coleccion de Imágenes del Detalle del Producto de Tienda
        /// </summary>
        public ProductImageCollection ProductCardDetailImages
        {
            // Normally the same instance is kept and only its contents are replaced.
            get => _productCardDetailImages;
            set => SetProperty(ref _productCardDetailImages, value);
        }

        /// <summary>
        /// Valor booleano para mosrar/ocultar el Card Detalle del Producto
        /// </summary>
        public bool ShowProductCardDetail
        {
            // Set only at the end of a successful fetch and never set back to false in this class.
            get => _showProductCardDetail;
            set => SetProperty(ref _showProductCardDetail, value);
        }

        /// <summary>
        /// Valor booleano para mosrar/ocultar la sección de Productos Relacionados
        /// </summary>
        public bool HasRelatedProducts
        {
            get => _hasRelatedProducts;
            set => SetProperty(ref _hasRelatedProducts, value);
        }

        /// <summary>
        /// Valor de la entry del ProductQuantity en el popup de cantidad
        /// </summary>
        public double ProductQuantityEntryValue
        {
            // Written when a popup opens, then read by whichever accept method the view calls.
            get => _productQuantityEntryValue;
            set => SetProperty(ref _productQuantityEntryValue, value);
        }

        /// <summary>
        /// Valor de secciñon de Productos Relacionados
        /// </summary>
        public RelatedProductStoreSectionUI RelatedProductSection
        {
            get => _relatedProductSection;
            set => SetProperty(ref _relatedProductSection, value);
        }

        /// <summary>
        /// Valor de secciñon de Productos Relacionados de la Promoción
        /// </summary>
        public RelatedProductStoreSectionUI PromotionRelatedProductSection
        {
            get => _promotionRelatedProductSection;
            set => SetProperty(ref _promotionRelatedProductSection, value);
        }

        /// <summary>
        /// Valor booleano para mosrar/ocultar la sección de Productos Relacionados
        /// </summary>
        public bool HasPromotionRelatedProducts
        {
            get => _hasPromotionRelatedProducts;
            set => SetProperty(ref _hasPromotionRelatedProducts, value);
        }

        /// <summary>
        /// Información Adicional
        /// </summary>
        public ObservableList<UISuggestedPromotionRangeByVolumeDTO> AdditionalInformationItems
        {
            // Replaced with a new list whenever the promotion table is built.
            get => _additionalInformationItems;
            set => SetProperty(ref _additionalInformationItems, value);
        }

        /// <summary>
        /// Encabezado de la información adicional
        /// </summary>
        public UISuggestedPromotionRangeByVolumeHeaderDTO AdditionalInformationHeader1
        {
            get => _additionalInformationHeader1;
            set => SetProperty(ref _additionalInformationHeader1, value);
        }

        /// <summary>
        /// Encabezado de la información adicional
        /// </summary>
        public UISuggestedPromotionRangeByVolumeHeaderDTO AdditionalInformationHeader2
        {
            get => _additionalInformationHeader2;
            set => SetProperty(ref _additionalInformationHeader2, value);
        }

        /// <summary>
        /// Encabezado de la información adicional
        /// </summary>
        public UISuggestedPromotionRangeByVolumeHeaderDTO AdditionalInformationHeader3
        {
            get => _additionalInformationHeader3;
            set => SetProperty(ref _additionalInformationHeader3, value);
        }

        /// <summary>
        /// Encabezado de la información adicional
        /// </summary>
        public UISuggestedPromotionRangeByVolumeHeaderDTO AdditionalInformationHeader4
        {
            get => _additionalInformationHeader4;
            set => SetProperty(ref _additionalInformationHeader4, value);
        }

        /// <summary>
        /// Valor booleano para mosrar/ocultar la sección de Información Adicional
        /// </summary>
        public bool HasAdditionalInformation
        {
            get => _hasAdditionalInformation;
            set => SetProperty(ref _hasAdditionalInformation, value);
        }

        /// <summary>
        /// Texto del botón para registrarse
        /// </summary>
        public string SingUpButtonLabelText
        {
            get => _signUpButtonLabelText;
            set => SetProperty(ref _signUpButtonLabelText, value);
        }

        #endregion Properties
    }
}
