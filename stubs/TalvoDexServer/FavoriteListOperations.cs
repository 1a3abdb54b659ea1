// TalvoDex backend stand-in for this project (not the real TalvoDex backend): the logged-in customer's favourite
// lists (CustomerManaged.*FavoriteList*), kept per customer in the store (seed: FavoriteLists) and answered in the
// app's own TalvoDex.Core.DTO types, with the products priced as the catalogue prices them at the branch office.
using Evmeria.Core.Extensions;
using Newtonsoft.Json.Linq;
using TalvoDex.Core.DTO;
using static TalvoDexServer.StartOperations;
using Ops = TalvoDex.Core.Shared.OperationNames;

namespace TalvoDexServer;

public static class FavoriteListOperations
{
    public static void Register(IDictionary<string, Func<Call, Reply>> handlers)
    {
        handlers[Ops.CustomerManaged.GetFavoriteLists] = call => ForCaller(call, NoLists, customer => GetLists(call, customer));
        handlers[Ops.CustomerManaged.CreateFavoriteList] = call => ForCaller(call, NoList, customer => Create(call, customer));
        handlers[Ops.CustomerManaged.UpdateFavoriteList] = call => ForCaller(call, NoList, customer => Rename(call, customer));
        handlers[Ops.CustomerManaged.DeleteFavoriteList] = call => ForCaller(call, Fail<DeleteFavoriteListResponseDTO>, customer => Delete(call, customer));
        handlers[Ops.CustomerManaged.DeleteProductFavoriteList] = call => ForCaller(call, Fail<DeleteProductFavoriteListResponseDTO>, customer => RemoveProduct(call, customer));
        handlers[Ops.CustomerManaged.AddProductFavoriteList] = call => ForCaller(call, Fail<AddProductFavoriteListResponseDTO>, customer => AddProduct(call, customer));
    }

    // ---- helpers ---------------------------------------------------------------------------------

    /// <summary>
    /// ForCustomer for these answers, which are not ResponseBase: runs <paramref name="work"/> for the caller's customer,
    /// or answers INVALID_TOKEN (envelope and, when the answer type has room for it, payload).
    /// </summary>
    private static Reply ForCaller(Call call, Func<string, string, object> failed, Func<CustomerRecord, Reply> work)
    {
        var session = call.Store.FindSession(call.TokenId);
        var user = session is null ? null : call.Store.UserById(session.UserId);
        var customer = user is null ? null : call.Store.CustomerOf(user.Id);
        if (customer is null)
        {
            const string text = "La sesión no es válida o expiró; inicia sesión de nuevo.";
            return new Reply(failed(SecurityOperations.InvalidToken, text), SecurityOperations.InvalidToken, text);
        }
        return work(customer);
    }

    /// <summary>The error form of the ResponseBaseDTO answers (they have Message, not UserMessage; the app shows Message).</summary>
    private static T Fail<T>(string code, string message) where T : ResponseBaseDTO, new() =>
        new() { Successful = false, ErrorCode = code, Message = message };

    private static Reply Failed<T>(string code, string message) where T : ResponseBaseDTO, new() => new(Fail<T>(code, message));

    /// <summary>FavoriteListDTO has no Successful/Message: the error is a null payload (what the app checks) plus the envelope's Error.</summary>
    private static object NoList(string code, string message) => JValue.CreateNull();
    private static Reply ListError(string code, string message) => new(NoList(code, message), code, message);
    private static object NoLists(string code, string message) => new List<FavoriteListDTO>();

    private static List<FavoriteListRecord> ListsOf(Store store, CustomerRecord customer) =>
        store.Data.FavoriteLists.Where(l => l.CustomerId == customer.Id).OrderBy(l => l.Created).ToList();

    private static FavoriteListRecord? ListOf(Store store, CustomerRecord customer, Guid id) =>
        store.Data.FavoriteLists.FirstOrDefault(l => l.Id == id && l.CustomerId == customer.Id);

    private static bool NameTaken(Store store, CustomerRecord customer, string name, Guid except) =>
        ListsOf(store, customer).Any(l => l.Id != except && l.Name.Trim().Equals(name, StringComparison.CurrentCultureIgnoreCase));

    /// <summary>Whether the product is still in some list of the customer (the app's heart on the product card).</summary>
    private static bool InAnyList(Store store, CustomerRecord customer, Guid productId) =>
        ListsOf(store, customer).Any(l => l.ProductIds.Contains(productId));

    /// <summary>The office to price at: the request's, else its address's, else the customer's default address's.</summary>
    private static Guid OfficeFor(Store store, CustomerRecord customer, Guid branchOfficeId = default, Guid addressId = default) =>
        store.BranchOfficeOf(branchOfficeId, addressId != Guid.Empty ? addressId
            : store.Data.Addresses.FirstOrDefault(a => a.CustomerId == customer.Id && a.IsDefault)?.Id ?? Guid.Empty);

    private static T PayloadAs<T>(Call call)
    {
        try { return string.IsNullOrWhiteSpace(call.PayloadJson) ? default! : call.PayloadJson.FromJSON<T>()!; }
        catch (Newtonsoft.Json.JsonException) { return default!; }
    }

    private static FavoriteListDTO ToDTO(Store store, FavoriteListRecord list, Guid office) => new()
    {
        Id = list.Id, Name = list.Name, StartDate = list.Created, EndDate = list.Created,
        Products = list.ProductIds.Select(id => store.Product(id)).OfType<ProductRecord>().Select(p => Item(store, list, p, office)).ToList()
    };

    /// <summary>A product of a list as the catalogue shows it at the office (price, discounted price, stock within CustomerLimit).</summary>
    private static UIStoreCartProductInformationFavoriteListDTO Item(Store store, FavoriteListRecord list, ProductRecord p, Guid office)
    {
        var (category, department) = CatalogOperations.Place(store, p.CategoryId);
        var stock = p.SoldAt(office) ? store.StockAt(p, office) : 0;
        var image = CatalogOperations.ImageUrl(store, p.Image);
        var marks = MarkingOperations.Marks(store, p);
        return new UIStoreCartProductInformationFavoriteListDTO
        {
            InternalId = StableId($"FavoriteList:{list.Id}:{p.Id}"), ProductId = p.Id, ProductBranchOfficeId = p.Id,
            ProductType = p.Type, ProductTypeId = StableId("ProductType:" + p.Type), Name = p.Name, ReferenceCode = p.Sku,
            UnitMeasure = p.Unit, ImageName = image, ImageFullPath = image, ImageBaseUrl = store.Setting("ImageBaseUrl"),
            IsMarking = marks.IsMarking, IsImage = marks.IsImage,
            Price = p.Price, NewPrice = p.NewPrice(), Discount = p.Price - p.NewPrice(), DiscountPercentage = p.DiscountPercent,
            PriceFormatted = Money(p.Price), NewPriceFormatted = Money(p.NewPrice()),
            MaxQuantity = p.CustomerLimit > 0 ? Math.Min(stock, p.CustomerLimit) : stock, SoldOut = stock <= 0, CustomerLimit = p.CustomerLimit,
            ProductCategory = category?.Name, ClassificationName = category?.Name, DepartmentName = department?.Name, ProductGroup = department?.Name,
            ManufacturerName = store.Manufacturer(p.ManufacturerId)?.Name, SupplierId = p.ManufacturerId
        };
    }

    // ---- operations ------------------------------------------------------------------------------

    private static Reply GetLists(Call call, CustomerRecord customer)
    {
        var store = call.Store;
        var query = call.Read<FavoriteListQueryDTO>();
        var office = OfficeFor(store, customer, query.BranchOfficeId, query.CustomerAddressId);
        return new Reply(ListsOf(store, customer).Select(l => ToDTO(store, l, office)).ToList());
    }

    /// <summary>The payload is the list's name (a JSON string).</summary>
    private static Reply Create(Call call, CustomerRecord customer)
    {
        var store = call.Store;
        var name = PayloadAs<string>(call)?.Trim();
        if (string.IsNullOrEmpty(name))
            return ListError("FAVORITE_LIST_NAME_REQUIRED", "Debes digitar el nombre de tu lista.");
        if (NameTaken(store, customer, name, Guid.Empty))
            return ListError("FAVORITE_LIST_DUPLICATE_NAME", $"Ya tienes una lista llamada {name}.");
        var list = new FavoriteListRecord { Id = Guid.NewGuid(), CustomerId = customer.Id, Name = name, Created = DateTime.Now };
        store.Data.FavoriteLists.Add(list);
        return new Reply(ToDTO(store, list, OfficeFor(store, customer)));
    }

    /// <summary>Renames the list (only Id and Name of the sent FavoriteListDTO are used).</summary>
    private static Reply Rename(Call call, CustomerRecord customer)
    {
        var store = call.Store;
        var request = call.Read<FavoriteListDTO>();
        var list = ListOf(store, customer, request.Id);
        if (list is null)
            return ListError("FAVORITE_LIST_NOT_FOUND", "La lista de favoritos no existe.");
        var name = request.Name?.Trim();
        if (string.IsNullOrEmpty(name))
            return ListError("FAVORITE_LIST_NAME_REQUIRED", "Debes digitar el nombre de tu lista.");
        if (NameTaken(store, customer, name, list.Id))
            return ListError("FAVORITE_LIST_DUPLICATE_NAME", $"Ya tienes una lista llamada {name}.");
        list.Name = name;
        return new Reply(ToDTO(store, list, OfficeFor(store, customer)));
    }

    /// <summary>The payload is the list's id; answers each product of the list and whether it is still in another list.</summary>
    private static Reply Delete(Call call, CustomerRecord customer)
    {
        var store = call.Store;
        var list = ListOf(store, customer, PayloadAs<Guid>(call));
        if (list is null)
        {
            var failed = Fail<DeleteFavoriteListResponseDTO>("FAVORITE_LIST_NOT_FOUND", "La lista de favoritos no existe.");
            failed.DeletedProducts = new();
            return new Reply(failed);
        }
        store.Data.FavoriteLists.Remove(list);
        return new Reply(new DeleteFavoriteListResponseDTO
        {
            Successful = true, Message = $"La lista {list.Name} fue eliminada.",
            DeletedProducts = new DeleteProductFavoriteListResponseCollectionDTO(list.ProductIds.Select(id => new DeleteProductFavoriteListResponseDTO
            {
                Successful = true, ProductId = id, InFavoriteList = InAnyList(store, customer, id)
            }))
        });
    }

    private static Reply RemoveProduct(Call call, CustomerRecord customer)
    {
        var store = call.Store;
        var request = call.Read<DeleteProductFavoriteListDTO>();
        var list = ListOf(store, customer, request.ListId);
        if (list is null)
            return Failed<DeleteProductFavoriteListResponseDTO>("FAVORITE_LIST_NOT_FOUND", "La lista de favoritos no existe.");
        if (!list.ProductIds.Remove(request.ProductId))
            return Failed<DeleteProductFavoriteListResponseDTO>("PRODUCT_NOT_IN_FAVORITE_LIST", $"El producto no está en la lista {list.Name}.");
        return new Reply(new DeleteProductFavoriteListResponseDTO
        {
            Successful = true, Message = "Se eliminó el producto de tu lista.",
            ProductId = request.ProductId, InFavoriteList = InAnyList(store, customer, request.ProductId)
        });
    }

    private static Reply AddProduct(Call call, CustomerRecord customer)
    {
        var store = call.Store;
        var request = call.Read<AddProductFavoriteListDTO>();
        var list = ListOf(store, customer, request.ListId);
        if (list is null)
            return Failed<AddProductFavoriteListResponseDTO>("FAVORITE_LIST_NOT_FOUND", "La lista de favoritos no existe.");
        var product = store.Product(request.ProductId);
        if (product is null)
            return Failed<AddProductFavoriteListResponseDTO>("PRODUCT_NOT_FOUND", "El producto no existe.");
        if (list.ProductIds.Contains(product.Id))
            return Failed<AddProductFavoriteListResponseDTO>("PRODUCT_ALREADY_IN_FAVORITE_LIST", $"{product.Name} ya está en la lista {list.Name}.");
        list.ProductIds.Add(product.Id);
        return new Reply(new AddProductFavoriteListResponseDTO { Successful = true, Message = $"{product.Name} se agregó a la lista {list.Name}." });
    }
}
