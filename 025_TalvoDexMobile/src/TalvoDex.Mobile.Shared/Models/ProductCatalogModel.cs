/*
 * Pages through store product searches for the current customer and loads promotional banner
 * carousels. Each of the four search methods reads the customer's branch office and address,
 * builds a request from the shared paging state and the caller's filters, and sends it to one
 * product-store endpoint. On success, ProcessStoreLandingSearchResponse stores the returned paging
 * bounds, builds the product cards and copies quantities from the shopping cart onto them. The
 * page counter and record bounds are fields shared by all searches, so ResetPageIndex must run
 * before any new search that should start at the first page. Banner loading fills CarouselProducts
 * and reports whether anything was loaded.
 */
using Evmeria.Core.Extensions;
using Evmeria.Core.IoC;
using Evmeria.Core.Mvvm;
using Evmeria.Core.Shared.Attributes;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Resources.Helpers;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Services.Helpers;

namespace TalvoDex.Mobile.Shared.Models
{
    [RegisterDependency]
    public class ProductCatalogModel : IProductCatalogModel
    {
        private IBannerPopUpService _bannerPopUpService;
        private IProductStoreManagerService _productStoreManagerService;
        private IShoppingCartService _shoppingCartService;

        /// <summary>
        /// The three services are looked up once, at construction, and kept for the model's
        /// lifetime.
        /// </summary>
        public ProductCatalogModel()
        {
            _bannerPopUpService = DependencyLocator.GetInstance<IBannerPopUpService>();
            _productStoreManagerService = DependencyLocator.GetInstance<IProductStoreManagerService>();
            _shoppingCartService = DependencyLocator.GetInstance<IShoppingCartService>();
        }
        /// <summary>
        /// Paging cursor shared by all four search methods: _currentPage is the page number the
        /// next request will send, and the two record bounds hold what the previous response
        /// returned and are sent back unchanged on the next request.
        /// </summary>
        private int _currentPage;
        private int _initialRecord;
        private int _finalRecord;

        /// <summary>
        /// Starts a new sequence, so the next search sends page 1 with both record bounds at 0.
        /// Until this runs, the counter on a new instance is 0, and 0 is what the first request
        /// sends.
        /// </summary>
        public void ResetPageIndex()
        {
            _currentPage = 1;
            _initialRecord = 0;
            _finalRecord = 0;
        }

        /// <summary>
        /// The request uses a post-increment, which sends the current page and advances the counter
        /// in the same step. For example, after a reset the first call asks for page 1 and leaves
        /// the counter at 2, so a second call fetches page 2.
        /// </summary>
        public async Task<ProductCatalogResponse> LoadInitialProductsAsync(ProductQueryFilterAndSortDTO productQueryFilter)
        {
            //Carga de datos relacionados con customer 
            var branchOffice = await CustomerHelper.GetBranchOfficeAsync();
            var addressDTO = await CustomerHelper.GetAddressAsync();

            //Asignacion de valores requeridos y carga del servicio
            var response = await _productStoreManagerService
                .StoreLandingSearchAsync(new SearchStoreRequestDTO
                {
                    Page = _currentPage++,
                    PageSize = AppSettingsHelper.DeafaultPageSize,
                    BranchOfficeId = branchOffice.Id,
                    SortSetting = productQueryFilter.SortSetting,
                    FilterSetting = productQueryFilter.FilterSetting,
                    CustomerAddressId = addressDTO.Id,
                    DistributorReferenceCode = productQueryFilter.DistributorReferenceCode,
                    SourceId = productQueryFilter.SourceId,
                    SourceType = productQueryFilter.SourceType,
                    FilterParameters = new StoreFilterParametersDTO
                    {
                        ManufacturerIds = productQueryFilter.FilterParameters.ManufacturerIds,
                        ClassificationIds = productQueryFilter.FilterParameters.ClassificationIds,
                        ProductBrandIds = productQueryFilter.FilterParameters.ProductBrandIds
                    },
                    InitialRecord = _initialRecord,
                    FinalRecord = _finalRecord
                });

            // An error reply returns null, but the counter has already advanced because the
            // request was built first, so a repeated call asks for the following page.
            if (response.Data.HasErrors)
            {
                return null;
            }

            // Paging bounds, PageCount and HasMorePages are updated only through this call, so an
            // error reply leaves them unchanged.
            return await ProcessStoreLandingSearchResponse(response.Data.Payload);
        }

        /// <summary>
        /// Sends the same request as LoadInitialProductsAsync plus the category id, to the category
        /// endpoint, with the same shared paging state and the same null result on error.
        /// </summary>
        public async Task<ProductCatalogResponse> LoadProductsByCategoryId(Guid categoryId, ProductQueryFilterAndSortDTO productQueryFilter)
        {
            var branchOffice = await CustomerHelper.GetBranchOfficeAsync();
            var addressDTO = await CustomerHelper.GetAddressAsync();
            var response = await _productStoreManagerService.StoreLandingSearchByCategoryIdAsync(
                new SearchStoreRequestDTO
                {
                    CategoryId = categoryId,
                    Page = _currentPage++,
                    PageSize = AppSettingsHelper.DeafaultPageSize,
                    BranchOfficeId = branchOffice.Id,
                    SortSetting = productQueryFilter.SortSetting,
                    FilterSetting = productQueryFilter.FilterSetting,
                    CustomerAddressId = addressDTO.Id,
                    DistributorReferenceCode = productQueryFilter.DistributorReferenceCode,
                    SourceId = productQueryFilter.SourceId,
                    SourceType = productQueryFilter.SourceType,
                    FilterParameters = new StoreFilterParametersDTO
                    {
                        ManufacturerIds = productQueryFilter.FilterParameters.ManufacturerIds,
                        ClassificationIds = productQueryFilter.FilterParameters.ClassificationIds,
                        ProductBrandIds = productQueryFilter.FilterParameters.ProductBrandIds
                    },
                    InitialRecord = _initialRecord,
                    FinalRecord = _finalRecord
                });

            if (response.Data.HasErrors)
            {
                return null;
            }

            return await ProcessStoreLandingSearchResponse(response.Data.Payload);
        }

        /// <summary>
        /// Adds the search name to the common request and uses the name-search endpoint; paging and
        /// error handling match the other searches.
        /// </summary>
        public async Task<ProductCatalogResponse> GetProductsByNameAsync(string productName, ProductQueryFilterAndSortDTO productQueryFilter)
        {
            var branchOffice = await CustomerHelper.GetBranchOfficeAsync();
            var addressDTO = await CustomerHelper.GetAddressAsync();
            var response = await _productStoreManagerService
                .StoreLandingSearchByNameAsync(new SearchStoreRequestDTO
                {
                    Name = productName,
                    Page = _currentPage++,
                    PageSize = AppSettingsHelper.DeafaultPageSize,
                    BranchOfficeId = branchOffice.Id,
                    SortSetting = productQueryFilter.SortSetting,
                    FilterSetting = productQueryFilter.FilterSetting,
                    CustomerAddressId = addressDTO.Id,
                    DistributorReferenceCode = productQueryFilter.DistributorReferenceCode,
                    SourceId = productQueryFilter.SourceId,
                    SourceType = productQueryFilter.SourceType,
                    FilterParameters = new StoreFilterParametersDTO
                    {
                        ManufacturerIds = productQueryFilter.FilterParameters.ManufacturerIds,
                        ClassificationIds = productQueryFilter.FilterParameters.ClassificationIds,
                        ProductBrandIds = productQueryFilter.FilterParameters.ProductBrandIds
                    },
                    InitialRecord = _initialRecord,
                    FinalRecord = _finalRecord
                });

            if (response.Data.HasErrors)
            {
                return null;
            }

            return await ProcessStoreLandingSearchResponse(response.Data.Payload);
        }

        /// <summary>
        /// Unlike the other three searches, this request leaves the distributor reference code and
        /// source fields at their defaults; paging and the null-on-error rule are the same.
        /// </summary>
        public async Task<ProductCatalogResponse> GetMyProductsAsync(ProductQueryFilterAndSortDTO productQuerySort)
        {
            var branchOffice = await CustomerHelper.GetBranchOfficeAsync();
            var addressDTO = await CustomerHelper.GetAddressAsync();
            var response = await _productStoreManagerService
                .StoreLandingSearchByMyProductsAsync(new SearchStoreRequestDTO
                {
                    Page = _currentPage++,
                    InitialRecord = _initialRecord,
                    FinalRecord = _finalRecord,
                    PageSize = AppSettingsHelper.DeafaultPageSize,
                    BranchOfficeId = branchOffice.Id,
                    SortSetting = productQuerySort.SortSetting,
                    FilterSetting = productQuerySort.FilterSetting,
                    CustomerAddressId = addressDTO.Id,
                    FilterParameters = new StoreFilterParametersDTO
                    {
                        ManufacturerIds = productQuerySort.FilterParameters.ManufacturerIds,
                        ClassificationIds = productQuerySort.FilterParameters.ClassificationIds,
                        ProductBrandIds = productQuerySort.FilterParameters.ProductBrandIds
                    }
                });

            if (response.Data.HasErrors)
            {
                return null;
            }

            return await ProcessStoreLandingSearchResponse(response.Data.Payload);
        }

        /// <summary>
        /// Turns a search payload into the catalog response and records paging state as a side
        /// effect; a null payload returns null and leaves that state untouched.
        /// </summary>
        private async Task<ProductCatalogResponse> ProcessStoreLandingSearchResponse(SearchPagedProductStoreCardDTO searchPagedProductStoreCard)
        {
            if (searchPagedProductStoreCard.IsNull())
            {
                return null;
            }

            var objectResponse = new ProductCatalogResponse();
            // These writes happen before the cart is fetched, so if the cart call throws, the
            // model already points at the next slice of results.
            PageCount = searchPagedProductStoreCard.PageCount;
            objectResponse.UserMessages = ProcessUserMessages(searchPagedProductStoreCard.UIMessages);
            objectResponse.ProductCardsUI = new ProductCardUICollection(searchPagedProductStoreCard.Results);
            objectResponse.FilterSectionCollection = searchPagedProductStoreCard.FilterSectionCollection;
            objectResponse.ProductNameAmountLines = searchPagedProductStoreCard.ProductNameAmountLines;
            HasMorePages = searchPagedProductStoreCard.HasMorePages;
            // The stored bounds are what the next search request sends as InitialRecord and
            // FinalRecord.
            _initialRecord = searchPagedProductStoreCard.InitialRecord;
            _finalRecord = searchPagedProductStoreCard.FinalRecord;

            //Optiene el carrito/pedido del cliente actua
            var shoppingCart = await _shoppingCartService.GetAsync();

            //Se recorre cada producto para colocar en el modelo ProductUI la cantidad desde la tienda
            foreach (var item in objectResponse.ProductCardsUI)
            {
                // Cards whose product type is the literal "KD" keep their default quantity; every
                // other card looks up the cart by its ProductBranchOfficeId.
                if (!item.ProductStoreInformation.ProductType.Equals("KD"))
                {
                    var orderItem = shoppingCart.Items[item.ProductStoreInformation.ProductBranchOfficeId];
                    // When the cart has an entry for that id, its quantity is copied to the card,
                    // so a cart holding 3 units of a product shows 3 on that card; when there is
                    // no entry, the card stays as built.
                    if (orderItem != null)
                    {
                        item.SetItemQuantity(orderItem.Quantity);
                    }
                }
            }

            return objectResponse;
        }

        /// <summary>
        /// Requests promotional banners for one section with content categories included, passing
        /// bannerSection.Name as the section value.
        /// </summary>
        public async Task<bool> LoadBannerProductsAsync(TalvoDex.Core.DTO.Enums.BannerSection bannerSection)
        {
            var branchOffice = await CustomerHelper.GetBranchOfficeAsync();
            var addressDTO = await CustomerHelper.GetAddressAsync();

            var response = await _bannerPopUpService.GetAllPromotionalAsync(new BannerPopUpPromotionalRequestDTO
            {
                CustomerAddressId = addressDTO.Id,
                BranchOfficeId = branchOffice.Id,
                IncludeContentCategory = true,
                BannerSection = bannerSection.Name
            });

            // Returns false when the payload is null or has no banners, and any existing carousel
            // items stay in place.
            return LoadBannerProducts(response.Data.Payload);
        }

        public async Task<bool> LoadBannerProductsByCategoryIdAsync(Guid categoryId)
        {
            // Any carousel content already present makes this return true without a request,
            // including banners that LoadBannerProductsAsync loaded or banners for a different
            // category.
            if (CarouselProducts.Count > 0)
            {
                return true;
            }

            var branchOffice = await CustomerHelper.GetBranchOfficeAsync();
            var addressDTO = await CustomerHelper.GetAddressAsync();

            var response = await _bannerPopUpService.GetAllSpecificCategoryAsync(new BannerPopUpSpecificCategoryRequestDTO
            {
                CategoryId = categoryId,
                CustomerAddressId = addressDTO.Id,
                BranchOfficeId = branchOffice.Id,
            });

            return LoadBannerProducts(response.Data.Payload);
        }

        /// <summary>
        /// Replaces the carousel only when the reply has at least one banner; Clear runs before
        /// AddRange so old and new banners never mix.
        /// </summary>
        private bool LoadBannerProducts(BannerPopUpPromotionalCollectionResponseDTO bannerResponse)
        {
            var collection = bannerResponse?.CarouselBannerCollection;
            if (collection == null || collection.Count().Equals(0))
            {
                return false;
            }
            CarouselProducts.Clear();
            CarouselProducts.AddRange(collection);
            return true;
        }

        /// <summary>
        /// Follows the same replace-or-keep rule as the promotional overload, for the category
        /// reply type.
        /// </summary>
        private bool LoadBannerProducts(BannerPopUpSpecificCategoryCollectionResponseDTO bannerResponse)
        {
            var collection = bannerResponse?.CarouselBannerCollection;
            if (collection == null || collection.Count().Equals(0))
            {
                return false;
            }
            CarouselProducts.Clear();
            CarouselProducts.AddRange(collection);
            return true;
        }

        /// <summary>
        /// Builds one UserMessage per DTO, in input order, choosing the text and icon from the
        /// message style.
        /// </summary>
        private UserMessagesCollection ProcessUserMessages(List<UIMessageDTO> uIMessageDTOs)
        {
            List<UserMessage> dataSource = new();
            UserMessagesCollection userMessages = new();

            foreach (var uiMensajeDTO in uIMessageDTOs)
            {
                // The plain text falls back to an empty string when the DTO has none.
                UserMessage message = new()
                {
                    Message = uiMensajeDTO.SearchViewMessage ?? String.Empty
                };

                switch (uiMensajeDTO.UIMessageStyle)
                {
                    case Core.Shared.Enums.UIMessageStyleEnum.Warning:
                        message.IconMesssage = ImageSourceHelper.GetImageFromResource("warning.png");
                        break;
                    case Core.Shared.Enums.UIMessageStyleEnum.Information:
                        message.IconMesssage = ImageSourceHelper.GetImageFromResource("information.png");
                        break;
                    case Core.Shared.Enums.UIMessageStyleEnum.Error:
                        message.IconMesssage = ImageSourceHelper.GetImageFromResource("error.png");
                        break;
                    case Core.Shared.Enums.UIMessageStyleEnum.Promotional:
                        // Promotional messages prefer the HTML text and the server icon URL, and
                        // each falls back when empty: the text to the plain text, the icon to the
                        // bundled information icon.
                        message.Message = uiMensajeDTO.SearchViewMessageHtml.IsNullOrEmpty() ? message.Message : uiMensajeDTO.SearchViewMessageHtml;
                        message.IconMesssage = uiMensajeDTO.IconUrl.IsNullOrEmpty() ? ImageSourceHelper.GetImageFromResource("information.png") : uiMensajeDTO.IconUrl;
                        break;
                    // Styles not listed above get the information icon, the same as Information.
                    default:
                        message.IconMesssage = ImageSourceHelper.GetImageFromResource("information.png");
                        break;
                }
                dataSource.Add(message);
            }

            userMessages.AddRange(dataSource);
            return userMessages;
        }

        #region Properties

        /// <summary>
        /// Filled only by the LoadBannerProducts overloads, and checked by
        /// LoadBannerProductsByCategoryIdAsync to decide whether to skip its request.
        /// </summary>
        public ProductsCarouselUICollection CarouselProducts { get; set; } = new();

        /// <summary>
        /// The number the next search request will send, not the page last received.
        /// </summary>
        public int CurrentPage => _currentPage;

        /// <summary>
        /// Copied from the last processed search payload; error replies leave it unchanged.
        /// </summary>
        public int PageCount { get; private set; }

        /// <summary>
        /// Set from each processed payload together with PageCount.
        /// </summary>
        public bool HasMorePages { get; set; }
        #endregion
    }
}
