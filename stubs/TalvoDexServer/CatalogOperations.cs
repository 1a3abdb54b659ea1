// TalvoDex backend stand-in for this project (not the real TalvoDex backend): the catalogue operations (menu bar,
// product searches, banners and popups, product detail, deep links), answered from the seed's categories,
// manufacturers, brands, products and banners in the app's own TalvoDex.Core.DTO response types.
using System.Globalization;
using System.Text;
using Microsoft.AspNetCore.WebUtilities;
using TalvoDex.Core.DTO;
using TalvoDex.Core.DTO.Entity;
using TalvoDex.Core.DTO.Enums;
using TalvoDex.Core.Shared.Enums;
using static TalvoDexServer.StartOperations;
using Ops = TalvoDex.Core.Shared.OperationNames;

namespace TalvoDexServer;

/// <summary>
/// Registers handlers, keyed by operation name, that answer catalogue requests from the call's
/// store: menu option cards, product searches, promotional, category and popup banners, product
/// detail and deep-link resolution. Every handler except the deep-link one reads its request from
/// the call and resolves a branch office from the request's office and customer address, then keeps
/// only what that office sells. The search handlers differ only in the selector they pass to Page.
/// Page narrows the sold products to the request's manufacturer or brand source and applies the
/// selector. It builds the filter sections from that set, then applies the requested filters, the
/// sort and the page, and turns each remaining product into a card. Category checks go through
/// Place, which pairs a category with the department above it, so a product matches both its own
/// category and that category's parent.
/// </summary>
public static class CatalogOperations
{
    private const string Categories = "Categorías", Manufacturers = "Fabricantes", Brands = "Marcas";

    public static void Register(IDictionary<string, Func<Call, Reply>> handlers)
    {
        handlers[Ops.MenuBar.GetAll] = MenuBar;
        handlers[Ops.ProductStoreManager.StoreLandingSearch] = call => Search(call, (request, products) => products.Where(p => p.DiscountPercent > 0));
        handlers[Ops.ProductStoreManager.StoreLandingSearchByCategoryId] = SearchByCategory;
        handlers[Ops.ProductStoreManager.StoreLandingSearchByName] = call => Search(call, (request, products) =>
            products.Where(p => Plain(p.Name).Contains(Plain(request.Name)) || p.Sku.Equals(request.Name?.Trim(), StringComparison.OrdinalIgnoreCase)));
        handlers[Ops.ProductStoreManager.StoreLandingSearchByMyProducts] = call => ForCustomer(call, (session, user, customer) =>
        {
            var bought = call.Store.Data.Orders.Where(o => o.CustomerId == customer.Id).SelectMany(o => o.Items).Select(i => i.ProductId).ToHashSet();
            return Page(call, products => products.Where(p => bought.Contains(p.Id)));
        });
        handlers[Ops.BannerPopUp.GetAllPromotional] = PromotionalBanners;
        handlers[Ops.BannerPopUp.GetAllSpecificCategory] = CategoryBanners;
        handlers[Ops.BannerPopUp.GetSpecificPopUp] = PopUp;
        handlers[Ops.ProductInventory.StoreGetProductCardDetail] = ProductDetail;
        handlers[Ops.DeepLink.ProcessUrl] = DeepLink;
    }

    // ---- helpers ---------------------------------------------------------------------------------

    /// <summary>Lower case without accents, for searches and URL names ("Fríjol" → "frijol").</summary>
    private static string Plain(string? text) => new string((text ?? "").Trim().Normalize(NormalizationForm.FormD)
        .Where(c => CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark).ToArray()).Normalize().ToLowerInvariant();

    private static bool IsModule(string? sourceType, StoreModule module) => string.Equals(sourceType, module.Name, StringComparison.OrdinalIgnoreCase);

    /// <summary>The category and, above it, its department (a department is its own department).</summary>
    internal static (CategoryRecord? Category, CategoryRecord? Department) Place(Store store, Guid categoryId)
    {
        var category = store.Category(categoryId);
        return (category, category?.ParentId is Guid parent ? store.Category(parent) ?? category : category);
    }

    private static bool InCategory(Store store, ProductRecord product, Guid categoryId) =>
        product.CategoryId == categoryId || store.Category(product.CategoryId)?.ParentId == categoryId;

    internal static string ImageUrl(Store store, string image) => image.StartsWith("http") ? image : store.Setting("ImageBaseUrl") + image;

    private static CardNavigationInformationDTO? Navigation(Store store, ProductRecord product)
    {
        var (category, department) = Place(store, product.CategoryId);
        return category is null ? null : new CardNavigationInformationDTO
        {
            NavigationType = ProductCardNavigationTypeEnum.Category, LinkName = $"Ver más de {category.Name}", HasLinkName = true,
            DestinyId = category.Id, DestinyName = category.Name, ParentDestinyId = department!.Id, ParentDestinyName = department.Name
        };
    }

    /// <summary>Fills what every product card (search, related product) shows of a product at a branch office.</summary>
    private static T Fill<T>(T info, Store store, ProductRecord p, Guid branchOfficeId) where T : ProductStoreBaseDTO
    {
        var (category, department) = Place(store, p.CategoryId);
        var office = store.Data.BranchOffices.FirstOrDefault(b => b.Id == branchOfficeId);
        var stock = store.StockAt(p, branchOfficeId);
        info.ProductBranchOfficeId = p.Id; info.ProductId = p.Id; info.ReferenceCode = p.Sku; info.Name = p.Name;
        info.ImageName = ImageUrl(store, p.Image); info.Price = p.Price; info.NewPrice = p.NewPrice(); info.Discount = p.Price - p.NewPrice();
        info.DiscountPercentage = p.DiscountPercent; info.FormattedDiscountPercentage = p.DiscountPercent > 0 ? $"-{p.DiscountPercent:0.#}%" : "";
        info.PriceFormatted = Money(p.Price); info.NewPriceFormatted = Money(p.NewPrice());
        info.ManufacturerId = p.ManufacturerId; info.ManufacturerName = store.Manufacturer(p.ManufacturerId)?.Name; info.ProductBrandId = p.BrandId;
        info.ProductTypeId = StableId("ProductType:" + p.Type); info.UnitMeasure = p.Unit; info.UnitMeasureId = StableId("Unit:" + p.Unit);
        info.ClassificationName = category?.Name; info.ProductCategory = category?.Name; info.DepartmentName = department?.Name;
        info.ProductGroup = department?.Name; info.MaxQuantity = p.CustomerLimit > 0 ? Math.Min(stock, p.CustomerLimit) : stock;
        info.BranchOfficeId = branchOfficeId; info.SiteCode = office?.Code; info.SiteName = office?.Name;
        info.BusinessUnitCode = "TDX"; info.BusinessUnitName = "TalvoDex";
        return info;
    }

    private static ProductStoreCardDTO Card(Store store, ProductRecord p, Guid branchOfficeId)
    {
        var stock = store.StockAt(p, branchOfficeId);
        var navigation = Navigation(store, p);
        var info = Fill(new ProductStoreInformationDTO(), store, p, branchOfficeId);
        info.Stock = stock; info.SoldOut = stock <= 0; info.ProductType = p.Type; info.CustomerLimit = p.CustomerLimit;
        info.MainCategory = p.CategoryId; (info.IsMarking, info.IsImage) = MarkingOperations.Marks(store, p);
        return new ProductStoreCardDTO
        {
            ImageFullPath = info.ImageName, ProductStoreInformation = info, NavigationInformation = navigation,
            CardNavigationInformationList = navigation is null ? new() : new() { navigation },
            SoldOutInformation = stock > 0 ? null : new SoldOutInformationDTO
            {
                SoldOutLabel = "Agotado", RelatedLabel = navigation?.LinkName, CategoryNavigationInformation = navigation
            }
        };
    }

    // ---- menu bar --------------------------------------------------------------------------------

    private static PlatformOptionCardDTO Option(Guid id, string name, string image, Guid sourceId, StoreModule module, MenuSpecificBehaviourEnum behaviour) => new()
    {
        Id = id, Name = name, NameToDisplay = name, ImageFullPath = image, SourceId = sourceId,
        SourceType = module.Name, SourceBase = module.Name, Behaviour = behaviour.ToString()
    };

    /// <summary>
    /// The option cards under SourceId for the branch office, keeping only what has products there. SourceType
    /// "Manufacturer": the manufacturers (no SourceId; ManufacturerDepartment cards), or the categories of one
    /// manufacturer's products (SourceId = manufacturer; its first card, Id = manufacturer, is all its products).
    /// Otherwise ("Store"): the departments (no SourceId; DefaultDisplayItemInSubmenu) or the categories under SourceId.
    /// </summary>
    private static Reply MenuBar(Call call)
    {
        var store = call.Store;
        var request = call.Read<PlatformOptionCardRequestDTO>();
        var branch = store.BranchOfficeOf(request.BranchOfficeId, request.CustomerAddressId);
        var sold = store.Data.Products.Where(p => p.SoldAt(branch)).ToList();
        List<PlatformOptionCardDTO> cards;
        if (IsModule(request.SourceType, StoreModule.Manufacturer) && request.SourceId == Guid.Empty)
        {
            cards = store.Data.Manufacturers.Where(m => sold.Any(p => p.ManufacturerId == m.Id)).OrderBy(m => m.Name)
                .Select(m => Option(m.Id, m.Name, m.Image, m.Id, StoreModule.Manufacturer, MenuSpecificBehaviourEnum.ManufacturerDepartment)).ToList();
        }
        else if (IsModule(request.SourceType, StoreModule.Manufacturer) && store.Manufacturer(request.SourceId) is { } maker)
        {
            var own = sold.Where(p => p.ManufacturerId == maker.Id).ToList();
            cards = store.Data.Categories.Where(c => own.Any(p => p.CategoryId == c.Id))
                .OrderBy(c => Place(store, c.Id).Department?.Sort).ThenBy(c => c.Sort)
                .Select(c => Option(c.Id, c.Name, ImageUrl(store, c.Image), maker.Id, StoreModule.Manufacturer, MenuSpecificBehaviourEnum.Product))
                .Prepend(Option(maker.Id, $"Todo {maker.Name}", maker.Image, maker.Id, StoreModule.Manufacturer, MenuSpecificBehaviourEnum.Product))
                .Where(_ => own.Count > 0).ToList();
        }
        else
        {
            Guid? parent = request.SourceId == Guid.Empty ? null : request.SourceId;
            cards = store.Data.Categories.Where(c => c.ParentId == parent && (c.Behaviour != null || sold.Any(p => InCategory(store, p, c.Id)))).OrderBy(c => c.Sort)
                .Select(c => Option(c.Id, c.Name, ImageUrl(store, c.Image), c.Id, StoreModule.Store, c.Behaviour != null ? Enum.Parse<MenuSpecificBehaviourEnum>(c.Behaviour)
                    : store.Data.Categories.Any(s => s.ParentId == c.Id) ? MenuSpecificBehaviourEnum.DefaultDisplayItemInSubmenu : MenuSpecificBehaviourEnum.Product))
                .ToList();
        }
        if (cards.Count == 0)
            return new Reply(Failed<PlatformOptionCardCollectionResponseDTO>("MENU_EMPTY", "No hay opciones para mostrar en esta sede."));
        return new Reply(new PlatformOptionCardCollectionResponseDTO { Successful = true, EntityCollection = cards });
    }

    // ---- product searches ------------------------------------------------------------------------

    private static Reply Search(Call call, Func<SearchStoreRequestDTO, IEnumerable<ProductRecord>, IEnumerable<ProductRecord>> select) =>
        new(Page(call, products => select(call.Read<SearchStoreRequestDTO>(), products)));

    /// <summary>Products of CategoryId (a category or a department); with SourceType Manufacturer/Brand, of that source only.</summary>
    private static Reply SearchByCategory(Call call)
    {
        var store = call.Store;
        var request = call.Read<SearchStoreRequestDTO>();
        if (store.Category(request.CategoryId) is null && request.CategoryId != request.SourceId)
            return new Reply(Failed<SearchPagedProductStoreCardDTO>("CATEGORY_NOT_FOUND", "La categoría no existe."));
        return new Reply(Page(call, products => products.Where(p => store.Category(request.CategoryId) is null || InCategory(store, p, request.CategoryId))));
    }

    /// <summary>
    /// The common part of every search: the products the branch office sells, of the request's source (a manufacturer's
    /// or a brand's area), picked by <paramref name="select"/>; the filter sections are built from them; then the
    /// filters, the sort and the page are applied.
    /// </summary>
    private static SearchPagedProductStoreCardDTO Page(Call call, Func<IEnumerable<ProductRecord>, IEnumerable<ProductRecord>> select)
    {
        var store = call.Store;
        var request = call.Read<SearchStoreRequestDTO>();
        var branch = store.BranchOfficeOf(request.BranchOfficeId, request.CustomerAddressId);
        var source = store.Data.Products.Where(p => p.SoldAt(branch) && (request.SourceId == Guid.Empty
            || (!IsModule(request.SourceType, StoreModule.Manufacturer) || p.ManufacturerId == request.SourceId)
            && (!IsModule(request.SourceType, StoreModule.Brand) || p.BrandId == request.SourceId)));
        var found = select(source).ToList();

        var filters = request.FilterParameters ?? new StoreFilterParametersDTO();
        List<Guid> Ids(List<Guid?>? ids, string kind) => request.FilterSetting == FilterSetting.Na || request.FilterSetting.ToString().Contains(kind)
            ? (ids ?? new()).OfType<Guid>().ToList() : new();
        var (makers, brands, categories) =
            (Ids(filters.ManufacturerIds, "Manufacturer"), Ids(filters.ProductBrandIds, "Brand"), Ids(filters.ClassificationIds, "Category"));
        var filtered = found.Where(p => (makers.Count == 0 || makers.Contains(p.ManufacturerId)) && (brands.Count == 0 || brands.Contains(p.BrandId))
                                        && (categories.Count == 0 || categories.Any(c => InCategory(store, p, c))));

        var sold = store.Data.Orders.SelectMany(o => o.Items).GroupBy(i => i.ProductId).ToDictionary(g => g.Key, g => g.Sum(i => i.Quantity));
        var catalogue = filtered.OrderBy(p => Place(store, p.CategoryId).Department?.Sort).ThenBy(p => Place(store, p.CategoryId).Category?.Sort)
            .ThenBy(p => p.Name);
        var sorted = request.SortSetting switch
        {
            SortSetting.PriceAsc => catalogue.OrderBy(p => p.NewPrice()),
            SortSetting.PriceDesc => catalogue.OrderByDescending(p => p.NewPrice()),
            SortSetting.HigherDiscountPercentage => catalogue.OrderByDescending(p => p.DiscountPercent),
            SortSetting.NewestPromotions or SortSetting.Promotions => catalogue.OrderByDescending(p => p.DiscountPercent > 0),
            SortSetting.MostPurchased => catalogue.OrderByDescending(p => sold.GetValueOrDefault(p.Id)),
            _ => catalogue
        };
        var all = sorted.ToList();

        var size = request.PageSize > 0 ? request.PageSize : 20;
        var skip = request.Page > 0 ? (request.Page - 1) * size : Math.Max(request.FinalRecord, 0);
        var page = all.Skip(skip).Take(size).Select(p => Card(store, p, branch)).ToList();
        return new SearchPagedProductStoreCardDTO
        {
            Successful = true, Results = page, CurrentPage = skip / size + 1, PageSize = size, RowCount = all.Count,
            PageCount = (all.Count + size - 1) / size, HasMorePages = skip + page.Count < all.Count,
            InitialRecord = page.Count == 0 ? skip : skip + 1, FinalRecord = skip + page.Count, ProductNameAmountLines = 2,
            FilterSectionCollection = FilterSections(store, found)
        };
    }

    /// <summary>
    /// "Categorías" (each with the "Fabricantes" of its products, each with their "Marcas"), "Fabricantes" (each with its
    /// "Marcas") and "Marcas", the way the app's filter popup reads them.
    /// </summary>
    private static FilterSectionCollectionDTO FilterSections(Store store, List<ProductRecord> found)
    {
        FilterItemDTO Item(Guid id, string name, FilterSectionDTO? cascade = null) =>
            new() { Id = id, Name = name, CascadeFilterSectionCollection = cascade is null ? new() : new() { cascade } };
        FilterSectionDTO BrandSection(IEnumerable<ProductRecord> products) => new()
        {
            Name = Brands,
            Items = products.Select(p => store.Brand(p.BrandId)).OfType<BrandRecord>().DistinctBy(b => b.Id).OrderBy(b => b.Name).Select(b => Item(b.Id, b.Name)).ToList()
        };
        FilterSectionDTO MakerSection(IEnumerable<ProductRecord> products) => new()
        {
            Name = Manufacturers,
            Items = products.GroupBy(p => p.ManufacturerId).Select(g => (Maker: store.Manufacturer(g.Key), Products: g)).Where(m => m.Maker is not null)
                .OrderBy(m => m.Maker!.Name).Select(m => Item(m.Maker!.Id, m.Maker.Name, BrandSection(m.Products))).ToList()
        };
        var categories = new FilterSectionDTO
        {
            Name = Categories,
            Items = found.GroupBy(p => p.CategoryId).Select(g => (Category: store.Category(g.Key), Products: g)).Where(c => c.Category is not null)
                .OrderBy(c => c.Category!.Name).Select(c => Item(c.Category!.Id, c.Category.Name, MakerSection(c.Products))).ToList()
        };
        return new FilterSectionCollectionDTO { categories, MakerSection(found), BrandSection(found) };
    }

    // ---- banners and popups ----------------------------------------------------------------------

    private static T Banner<T>(Store store, BannerRecord b) where T : BannerPopUpPromotionalBasicInformationDTO, new()
    {
        var navigation = new BannerNavigationInformation();
        var type = Enum.TryParse<BannersPopUpNavigationTypeEnum>(b.NavigationType, out var parsed) ? parsed : BannersPopUpNavigationTypeEnum.NoNavigation;
        if (type == BannersPopUpNavigationTypeEnum.NavigationCategories && Place(store, b.NavigationId ?? Guid.Empty) is ({ } category, var department))
        {
            navigation.CategoryId = category.Id; navigation.CategoryName = category.Name;
            navigation.DepartmentId = department!.Id; navigation.DepartmentName = department.Name;
        }
        else if (type == BannersPopUpNavigationTypeEnum.NavigationProduct && store.Product(b.NavigationId ?? Guid.Empty) is { } p)
        {
            var (productCategory, productDepartment) = Place(store, p.CategoryId);
            navigation.DepartmentId = productDepartment?.Id; navigation.DepartmentName = productDepartment?.Name;
            navigation.SupplierName = store.Manufacturer(p.ManufacturerId)?.Name;
            navigation.ProductInformation = new BannerProductInformation
            {
                ProductId = p.Id, ProductBranchOfficeId = p.Id, ProductName = p.Name, Description = p.Description, ProductType = p.Type,
                Price = p.Price, NewPrice = p.NewPrice(), DiscountPercentage = p.DiscountPercent, PriceFormatted = Money(p.NewPrice()),
                ClassificationName = productCategory?.Name, UnitMeasureName = p.Unit, UnitMeasureId = StableId("Unit:" + p.Unit),
                ManufacturerName = navigation.SupplierName, SupplierName = navigation.SupplierName, ProductBrandName = store.Brand(p.BrandId)?.Name,
                ShowInPrincipalCategory = true
            };
        }
        else if (type is BannersPopUpNavigationTypeEnum.NavigationContentCategory or BannersPopUpNavigationTypeEnum.NavigationContentSubCategory
                 && store.Data.ContentCategories.FirstOrDefault(c => c.Id == b.NavigationId) is { } content)
        {
            // A content category opens its sub-categories; a sub-category, its contents.
            if (type == BannersPopUpNavigationTypeEnum.NavigationContentCategory) { navigation.CategoryId = content.Id; navigation.CategoryName = content.Name; }
            else navigation.ContentSubCategoryId = content.Id;
        }
        else type = BannersPopUpNavigationTypeEnum.NoNavigation;
        var banner = new T
        {
            BannerPopUpId = b.Id, ImageName = b.Image,
            ImageFullPath = store.Setting("BannerBaseUrl") + b.Image, ImageFullPathWeb = store.Setting("BannerBaseUrl") + b.Image,
            Description = b.Description, BannersPopUpNavigationType = type, NavigationInformation = navigation,
            ButtonColor = "#E30613", ButtonTextColor = "#FFFFFF", PriceColor = "#E30613", BackgroundColor = "#FFFFFF"
        };
        if (banner is BannerPopUpInformationDTO info) { info.Ordinal = b.Ordinal; info.HideShoppingButton = b.HideShoppingButton || navigation.ProductInformation is null; }
        if (banner is BannerPopUpStaticInformationDTO tile) { tile.CellsRequiredHorizontally = 2; tile.CellsRequiredVertically = 1; }
        return banner;
    }

    /// <summary>The banners of a style shown at the branch office; one that opens a product the office does not sell is left out.</summary>
    private static List<BannerRecord> Banners(Store store, Guid branch, BannerStyleEnum style, Func<BannerRecord, bool> where) =>
        store.Data.Banners.Where(b => Enum.TryParse<BannerStyleEnum>(b.Style, out var s) && s == style && where(b)
                                      && (b.BranchOfficeIds.Count == 0 || b.BranchOfficeIds.Contains(branch))
                                      && (b.NavigationType != nameof(BannersPopUpNavigationTypeEnum.NavigationProduct)
                                          || store.Product(b.NavigationId ?? Guid.Empty)?.SoldAt(branch) == true))
            .OrderBy(b => b.Ordinal).ToList();

    /// <summary>The banners of a category also show in its subcategories.</summary>
    private static bool ForCategory(Store store, BannerRecord b, Guid? categoryId) =>
        categoryId is Guid id && b.CategoryIds.Any(c => c == id || store.Category(id)?.ParentId == c);

    private static Reply PromotionalBanners(Call call)
    {
        var store = call.Store;
        var request = call.Read<BannerPopUpPromotionalRequestDTO>();
        var branch = store.BranchOfficeOf(request.BranchOfficeId, request.CustomerAddressId);
        bool InSection(BannerRecord b) => b.Sections.Contains(request.BannerSection ?? "", StringComparer.OrdinalIgnoreCase);
        return new Reply(new BannerPopUpPromotionalCollectionResponseDTO
        {
            Successful = true, ImageBaseMobileUrl = store.Setting("BannerBaseUrl"), ImageBaseWebUrl = store.Setting("BannerBaseUrl"),
            CarouselBannerCollection = Banners(store, branch, BannerStyleEnum.CarouselBanner, InSection).Select(b => Banner<BannerPopUpInformationDTO>(store, b)).ToList(),
            StaticBannerCollection = Banners(store, branch, BannerStyleEnum.StaticBanner, InSection).Select(b => Banner<BannerPopUpStaticInformationDTO>(store, b)).ToList()
        });
    }

    private static Reply CategoryBanners(Call call)
    {
        var store = call.Store;
        var request = call.Read<BannerPopUpSpecificCategoryRequestDTO>();
        var branch = store.BranchOfficeOf(request.BranchOfficeId, request.CustomerAddressId);
        return new Reply(new BannerPopUpSpecificCategoryCollectionResponseDTO
        {
            Successful = true, ImageBaseMobileUrl = store.Setting("BannerBaseUrl"), ImageBaseWebUrl = store.Setting("BannerBaseUrl"),
            CarouselBannerCollection = Banners(store, branch, BannerStyleEnum.CarouselBanner, b => ForCategory(store, b, request.CategoryId))
                .Select(b => Banner<BannerPopUpInformationDTO>(store, b)).ToList()
        });
    }

    /// <summary>The popup of a style (and of the category, when one is asked for); none is a successful empty answer.</summary>
    private static Reply PopUp(Call call)
    {
        var store = call.Store;
        var request = call.Read<BannerPopUpSpecificPopUpRequestDTO>();
        var branch = store.BranchOfficeOf(request.BranchOfficeId, request.CustomerAddressId);
        var popups = request.Style is BannerStyleEnum.CarouselBanner or BannerStyleEnum.StaticBanner ? new List<BannerRecord>()
            : Banners(store, branch, request.Style, b => b.CategoryIds.Count == 0 ? request.CategoryId is null : ForCategory(store, b, request.CategoryId));
        var first = popups.FirstOrDefault();
        return new Reply(new BannerPopUpSpecificPopUpResponseDTO
        {
            Successful = true, ImageBaseMobileUrl = store.Setting("BannerBaseUrl"), ImageBaseWebUrl = store.Setting("BannerBaseUrl"),
            PopUpCollection = popups.Select(b => Banner<BannerPopUpInformationDTO>(store, b)).ToList(),
            Entity = first is null ? null! : new BannerPopUpSpecificPopUpDTO
            {
                Id = first.Id, Description = first.Description, Style = first.Style, Ordinal = (short)first.Ordinal, HideShoppingButton = first.HideShoppingButton,
                NavigationType = first.NavigationType, NavigationId = first.NavigationId, ImageExtension = Path.GetExtension(first.Image),
                NavigationCategoryId = first.NavigationType == nameof(BannersPopUpNavigationTypeEnum.NavigationCategories) ? first.NavigationId : null,
                NavigationProductId = first.NavigationType == nameof(BannersPopUpNavigationTypeEnum.NavigationProduct) ? first.NavigationId : null
            }
        });
    }

    // ---- product detail --------------------------------------------------------------------------

    /// <summary>
    /// The detail of a product (by ProductBranchOfficeId, else ProductId) at the branch office, with its images and up
    /// to six related products in stock (same category first, then same department).
    /// </summary>
    private static Reply ProductDetail(Call call)
    {
        var store = call.Store;
        var request = call.Read<ProductStoreCardDetailRequestDTO>();
        var product = store.Product(request.ProductBranchOfficeId != Guid.Empty ? request.ProductBranchOfficeId : request.ProductId ?? Guid.Empty);
        var branch = store.BranchOfficeOf(request.BranchOfficeId ?? Guid.Empty, request.CustomerAddressId);
        if (product is null)
            return new Reply(Failed<ProductStoreCardDetailResponseDTO>("PRODUCT_NOT_FOUND", "El producto no existe."));
        if (!product.SoldAt(branch))
            return new Reply(Failed<ProductStoreCardDetailResponseDTO>("PRODUCT_NOT_AVAILABLE", "El producto no está disponible en tu sede."));

        var card = Card(store, product, branch);
        var info = card.ProductStoreInformation;
        var department = Place(store, product.CategoryId).Department;
        var description = product.Components.Count == 0 ? product.Description : "Incluye: " + string.Join(", ", product.Components
            .Select(c => $"{c.Quantity} × {store.Product(c.ProductId)?.Name} (de {c.MinQuantity} a {c.MaxQuantity})"));
        var related = store.Data.Products
            .Where(p => p.Id != product.Id && p.SoldAt(branch) && store.StockAt(p, branch) > 0 && department is not null && InCategory(store, p, department.Id))
            .OrderByDescending(p => p.CategoryId == product.CategoryId).ThenBy(p => p.Name).Take(6)
            .Select(p => new RelatedProductStoreCardDTO
            {
                ImageFullPath = ImageUrl(store, p.Image), RelatedProductStoreInformation = Fill(new RelatedProductStoreInformationDTO(), store, p, branch)
            })
            .ToList();
        return new Reply(new ProductStoreCardDetailResponseDTO
        {
            Successful = true,
            Entity = new ProductStoreCardDetailDTO
            {
                ProductDetailInformation = new ProductDetailInformationDTO
                {
                    ProductId = product.Id, ProductBranchOfficeId = product.Id, Name = product.Name, ShortName = product.Name, UnitMeasure = product.Unit,
                    Price = info.Price, NewPrice = info.NewPrice, Discount = info.Discount, DiscountPercentage = info.DiscountPercentage,
                    DiscountPercentageFormatted = info.FormattedDiscountPercentage, PriceFormatted = info.PriceFormatted, NewPriceFormatted = info.NewPriceFormatted,
                    Description = description, CustomerLimit = product.CustomerLimit, MaxQuantity = info.MaxQuantity, ImageNames = info.ImageName,
                    ReferenceCode = product.Sku, DepartmentName = info.DepartmentName, CategoryName = info.ProductCategory, ClassificationName = info.ClassificationName,
                    ManufacturerName = info.ManufacturerName, IsMarking = info.IsMarking, IsImage = info.IsImage, BranchOfficeId = branch, ProductTypeId = info.ProductTypeId, ProductTypeReferenceCode = product.Type
                },
                MediaInformation = product.Images.Prepend(product.Image).Select(i => new MediaInformationDTO { Url = ImageUrl(store, i), IsImage = true }).ToList(),
                SoldOutInformation = card.SoldOutInformation,
                RelatedProduct = related
            }
        });
    }

    // ---- deep links ------------------------------------------------------------------------------

    /// <summary>
    /// https://www.talvodex.co/producto/{sku or id}, /categoria/{id or name}, /fabricante/{id or name} (also talvodex://producto/…);
    /// names may use dashes for spaces and skip accents. utm_campaign and utm_source give the campaign and the channel.
    /// </summary>
    private static Reply DeepLink(Call call)
    {
        var store = call.Store;
        Reply NotFound(string message) => new(Failed<DeepLinkProcessUrlResponseDTO>("DEEP_LINK_NOT_FOUND", message));
        if (!Uri.TryCreate(call.Read<DeepLinkProcessUrlRequestDTO>().Url?.Trim(), UriKind.Absolute, out var uri)
            || !(uri.Scheme == "talvodex" || uri.Scheme is "http" or "https" && (uri.Host == "talvodex.co" || uri.Host.EndsWith(".talvodex.co"))))
            return NotFound("El enlace no es de TalvoDex.");
        var path = (uri.Scheme == "talvodex" ? uri.Host + uri.AbsolutePath : uri.AbsolutePath)
            .Split('/', StringSplitOptions.RemoveEmptyEntries).Select(Uri.UnescapeDataString).ToArray();
        var query = QueryHelpers.ParseQuery(uri.Query);
        var answer = new DeepLinkResponseDTO { Successful = true, CampaignName = query.GetValueOrDefault("utm_campaign").FirstOrDefault(),
            Channel = query.GetValueOrDefault("utm_source").FirstOrDefault() };
        var key = path.Length == 2 ? path[1] : "";
        bool Named(string name) => Plain(name).Replace(' ', '-') == Plain(key).Replace(' ', '-');
        switch (path.Length == 2 ? Plain(path[0]) : "")
        {
            case "producto" when store.Data.Products
                .FirstOrDefault(p => p.Sku.Equals(key, StringComparison.OrdinalIgnoreCase) || p.Id.ToString() == Plain(key)) is { } p:
                answer.ProductResponse = new DeepLinkProductDTO { Id = p.Id, ReferenceCode = p.Sku };
                break;
            case "categoria" when store.Data.Categories.FirstOrDefault(c => c.Id.ToString() == Plain(key) || Named(c.Name)) is { } c:
                answer.CategoryResponse = new DeepLinkCategoryDTO { Id = c.Id, Name = c.Name, DepartmentName = Place(store, c.Id).Department?.Name };
                break;
            case "fabricante" when store.Data.Manufacturers.FirstOrDefault(m => m.Id.ToString() == Plain(key) || Named(m.Name)) is { } m:
                answer.ManufacturerResponse = new DeepLinkManufacturerDepartmentDTO
                {
                    Id = m.Id, Name = m.Name, SourceType = StoreModule.Manufacturer.Name, SourceBase = StoreModule.Manufacturer.Name
                };
                break;
            default:
                return NotFound("No encontramos lo que busca el enlace.");
        }
        return new Reply(new DeepLinkProcessUrlResponseDTO { Successful = true, DeepLinkResponse = answer });
    }
}
