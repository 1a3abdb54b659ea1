// TalvoDex backend stand-in for this project (not the real TalvoDex backend): product marking (personalisation).
// The marking specifications and their types, the marking types and positions a product admits, the predefined
// messages and the price of a marking type, answered from the seed (MarkingSpecsTypes, MarkingSpecs, MarkingTypes,
// MarkingPositions, MarkingMessages; a product's MarkingTypeIds) in the app's own TalvoDex.Core.DTO types. The
// cart recalculation (CartOperations) prices the markings the app sends with its lines here too.
using Evmeria.Core.Api;
using Evmeria.Core.Extensions;
using TalvoDex.Core.DTO;
using TalvoDex.Core.Shared.Attributes;
using TalvoDex.Core.Shared.Enums;
using static TalvoDexServer.StartOperations;
using Ops = TalvoDex.Core.Shared.OperationNames;

namespace TalvoDexServer;

public static class MarkingOperations
{
    private static readonly string Legend = Code(BottleMarkingTypeEnum.Text), Image = Code(BottleMarkingTypeEnum.Image), Both = Code(BottleMarkingTypeEnum.TextAndImage);

    public static void Register(IDictionary<string, Func<Call, Reply>> handlers)
    {
        handlers[Ops.MarkingSpecsType.GetAll] = call => Query<MarkingSpecsTypeDTO, MarkingSpecsTypeCollectionResponseDTO>(call.Read<MarkingSpecsTypeRequestDTO>(),
            call.Store.Data.MarkingSpecsTypes.Select(t => new MarkingSpecsTypeDTO { Id = t.Id, Title = t.Title, IsDeleted = t.IsDeleted }));
        handlers[Ops.MarkingSpecs.GetAll] = call => Query<MarkingSpecsDTO, MarkingSpecsCollectionResponseDTO>(call.Read<MarkingSpecsRequestDTO>(),
            call.Store.Data.MarkingSpecs.Select(s => new MarkingSpecsDTO { SpecsTypeId = s.SpecsTypeId, IsDeleted = s.IsDeleted }));
        handlers[Ops.MarkingMessage.GetAllActives] = call => Query<MarkingMessageDTO, MarkingMessageCollectionResponseDTO>(call.Read<MarkingMessageRequestDTO>(),
            call.Store.Data.MarkingMessages.Where(m => m.Active).Select(m => new MarkingMessageDTO { Message = m.Message }));
        handlers[Ops.MarkingBottle.GetConfiguration] = BottleConfiguration;
        handlers[Ops.Marking.GetByMarkingTypeId] = TypePrice;
    }

    // ---- helpers ---------------------------------------------------------------------------------

    private static string Code(BottleMarkingTypeEnum type) => type.GetCustomAttribute<BottleMarkingTypeInfoAttribute>(true).InternalCode;

    /// <summary>The marking types a product admits, in the seed's order (none: it cannot be marked).</summary>
    private static List<MarkingTypeRecord> TypesOf(Store store, ProductRecord product) =>
        store.Data.MarkingTypes.Where(t => product.MarkingTypeIds.Contains(t.Id)).ToList();

    /// <summary>What the app's cart reads to offer "Marcar": IsMarking = the product takes a legend (TEXT, BOTH), IsImage = an image (IMG, BOTH).</summary>
    internal static (bool IsMarking, bool IsImage) Marks(Store store, ProductRecord product)
    {
        var codes = TypesOf(store, product).Select(t => t.InternalCode).ToList();
        return (codes.Any(c => c == Legend || c == Both), codes.Any(c => c == Image || c == Both));
    }

    /// <summary>The answers that pass the query's filter (the app's serialized expression, QueryRequest.Filter); an unreadable filter is refused.</summary>
    internal static Reply Query<TDto, TResponse>(QueryRequest<TDto> request, IEnumerable<TDto> answers)
        where TDto : class where TResponse : QueryCollectionResponse<TDto>, new()
    {
        var filter = request.Filter?.Compile();
        if (filter is null && !string.IsNullOrWhiteSpace(request.SerializedExpression))
            return new Reply(Failed<TResponse>("INVALID_FILTER", "No se pudo leer el filtro de la consulta."));
        return new Reply(new TResponse { Successful = true, EntityCollection = answers.Where(a => filter?.Invoke(a) ?? true).ToList() });
    }

    /// <summary>
    /// Prices the markings sent with a cart line (StoreItemCartDTO.Markings) at their type's unit price, one answer per
    /// marking (its InternalId): only the types the product admits, and no more units marked than the line has (after
    /// it was cut to the stock); a marking left out answers 0 units, with a note.
    /// </summary>
    internal static List<StoreCartMarkingCalculatedDTO> PriceMarkings(Store store, ProductRecord product, int quantity, List<StoreCartMarkingDTO>? sent, List<string> notes)
    {
        var types = TypesOf(store, product);
        var left = quantity;
        var priced = new List<StoreCartMarkingCalculatedDTO>();
        foreach (var marking in sent ?? new())
        {
            var type = types.FirstOrDefault(t => t.Id == marking.MarkingTypeId);
            var units = type is null ? 0 : Math.Clamp(marking.Quantity, 0, left);
            if (type is null) notes.Add($"{product.Name} no admite esa marcación; la retiramos.");
            else if (units < marking.Quantity) notes.Add($"De {product.Name} puedes marcar hasta {quantity} en total; ajustamos la marcación.");
            left -= units;
            priced.Add(new StoreCartMarkingCalculatedDTO { InternalId = marking.InternalId, Quantity = units, Price = type?.Price ?? 0, SubTotal = (type?.Price ?? 0) * units });
        }
        return priced;
    }

    // ---- operations ------------------------------------------------------------------------------

    /// <summary>The marking types of the product, each with the positions it may go in, if the office sells it.</summary>
    private static Reply BottleConfiguration(Call call)
    {
        var store = call.Store;
        var request = call.Read<MarkingBottleConfigurationRequestDTO>();
        Reply Fail(string code, string message) => new(Failed<MarkingBottleConfigurationResponseDTO>(code, message));
        var product = store.Product(request.ProductId);
        if (product is null) return Fail("PRODUCT_NOT_FOUND", "El producto no existe.");
        if (!product.SoldAt(store.BranchOfficeOf(request.BranchOfficeId, Guid.Empty)))
            return Fail("PRODUCT_NOT_AVAILABLE", $"{product.Name} no está disponible en tu sede.");
        var types = TypesOf(store, product);
        if (types.Count == 0) return Fail("PRODUCT_NOT_MARKABLE", $"{product.Name} no se puede marcar.");
        return new Reply(new MarkingBottleConfigurationResponseDTO
        {
            Successful = true,
            Entity = new MarkingBottleConfigurationDTO
            {
                MarkingTypeCollection = types.Select(t => new MarkingBottleConfigurationBase
                {
                    MarkingTypeInformation = new MarkingTypeDTO { Id = t.Id, InternalCode = t.InternalCode, Mark = t.Mark },
                    Positions = t.PositionIds.Select(id => store.Data.MarkingPositions.FirstOrDefault(p => p.Id == id)).OfType<MarkingPositionRecord>()
                        .Select(p => new MarkingPositionDTO { Id = p.Id, Position = p.Position }).ToList()
                }).ToList()
            }
        });
    }

    /// <summary>The payload is the marking type's id; MarkingPriceDTO has no error members, so an unknown type is the envelope's Error.</summary>
    private static Reply TypePrice(Call call)
    {
        var id = call.Read<Guid>();
        var type = call.Store.Data.MarkingTypes.FirstOrDefault(t => t.Id == id);
        return type is null
            ? new Reply(new MarkingPriceDTO(), "MARKING_TYPE_NOT_FOUND", "El tipo de marcación no existe.")
            : new Reply(new MarkingPriceDTO { Price = type.Price });
    }
}
