// Tests of the TalvoDex backend stand-in for this project (not the real backend): the catalogue's searches and menu,
// called the way ProductCatalogModel and PlatformOptionService call them.
using Evmeria.Core.Api.Helpers;
using Evmeria.Core.Proxy;
using TalvoDex.Core.DTO;
using TalvoDex.Core.Shared.Enums;
using Xunit;
using Ops = TalvoDex.Core.Shared.OperationNames;

namespace TalvoDexServer.Tests;

public class CatalogTests
{
    private static readonly Guid Bogota = Guid.Parse("2a1f3c5e-0001-4b6a-9c1d-000000000001");
    private static readonly Guid Medellin = Guid.Parse("2a1f3c5e-0002-4b6a-9c1d-000000000002");
    private static readonly Guid Pantry = Guid.Parse("c0000003-0000-4000-8000-000000000010");

    private static async Task<T> CallAsync<T>(string operation, object request) where T : class
    {
        var proxy = new OperationProxy(await StandIn.NewSecurityServiceAsync());
        var response = await proxy.ExecuteOperationAsync<T>(ApiHelper.GetNewApiRequest(operation, request));
        Assert.Null(response.Data.Error);
        return response.Data.Payload;
    }

    private static Task<SearchPagedProductStoreCardDTO> SearchAsync(string operation, SearchStoreRequestDTO request)
    {
        request.BranchOfficeId = request.BranchOfficeId == Guid.Empty ? Bogota : request.BranchOfficeId;
        request.PageSize = request.PageSize == 0 ? 20 : request.PageSize;
        request.Page = request.Page == 0 ? 1 : request.Page;
        return CallAsync<SearchPagedProductStoreCardDTO>(operation, request);
    }

    private static IEnumerable<string> Names(SearchPagedProductStoreCardDTO page) => page.Results.Select(r => r.ProductStoreInformation.Name);

    [Fact]
    public async Task Paging_GivesTheNextItemsOnPage2_WithTheTotal()
    {
        var whole = await SearchAsync(Ops.ProductStoreManager.StoreLandingSearchByCategoryId, new() { CategoryId = Pantry, PageSize = 50 });
        var first = await SearchAsync(Ops.ProductStoreManager.StoreLandingSearchByCategoryId, new() { CategoryId = Pantry, PageSize = 4 });
        var second = await SearchAsync(Ops.ProductStoreManager.StoreLandingSearchByCategoryId, new()
        {
            CategoryId = Pantry, PageSize = 4, Page = 2, InitialRecord = first.InitialRecord, FinalRecord = first.FinalRecord
        });

        Assert.Equal(6, whole.RowCount);
        Assert.Equal(Names(whole).Take(4), Names(first));
        Assert.Equal(Names(whole).Skip(4), Names(second));
        Assert.True(first.HasMorePages);
        Assert.False(second.HasMorePages);
        Assert.Equal((6, 2, 5, 6), (second.RowCount, second.PageCount, second.InitialRecord, second.FinalRecord));
    }

    [Fact]
    public async Task NameSearch_IgnoresCaseAndAccents()
    {
        Assert.Equal(["Fríjol rojo 500 g"], Names(await SearchAsync(Ops.ProductStoreManager.StoreLandingSearchByName, new() { Name = "FRIJOL" })));
        Assert.Equal(["Limpiador multiusos 1 L"], Names(await SearchAsync(Ops.ProductStoreManager.StoreLandingSearchByName, new() { Name = "limpíador" })));
        Assert.Equal(["Aceite de girasol 1 L", "Aceite de oliva 500 ml"], Names(await SearchAsync(Ops.ProductStoreManager.StoreLandingSearchByName, new() { Name = "Aceite" })));
    }

    [Fact]
    public async Task Manufacturers_AreTheMenuOfTheirTab_AndFilterTheProducts()
    {
        var menu = await CallAsync<PlatformOptionCardCollectionResponseDTO>(Ops.MenuBar.GetAll,
            new PlatformOptionCardRequestDTO { BranchOfficeId = Bogota, SourceType = "Manufacturer", SourceBase = "Manufacturer" });
        Assert.Equal(["Alimentos del Valle", "Bebidas Manantial", "Hogar Limpio"], menu.EntityCollection.Select(c => c.Name));
        Assert.All(menu.EntityCollection, c => Assert.Equal("ManufacturerDepartment", c.Behaviour));
        var maker = menu.EntityCollection.Last().SourceId;

        var area = await CallAsync<PlatformOptionCardCollectionResponseDTO>(Ops.MenuBar.GetAll,
            new PlatformOptionCardRequestDTO { BranchOfficeId = Bogota, SourceType = "Manufacturer", SourceId = maker });
        Assert.Equal(["Todo Hogar Limpio", "Lavandería", "Limpieza del hogar"], area.EntityCollection.Select(c => c.Name));

        var all = await SearchAsync(Ops.ProductStoreManager.StoreLandingSearchByCategoryId,
            new() { CategoryId = area.EntityCollection.First().Id, SourceId = maker, SourceType = "Manufacturer" });
        var filtered = await SearchAsync(Ops.ProductStoreManager.StoreLandingSearchByName,
            new() { Name = "", FilterParameters = new() { ManufacturerIds = [maker] } });
        Assert.Equal(4, all.RowCount);
        Assert.Equal(Names(all), Names(filtered));
        Assert.All(filtered.Results, r => Assert.Equal("Hogar Limpio", r.ProductStoreInformation.ManufacturerName));
        Assert.Equal(3, filtered.FilterSectionCollection.Single(s => s.Name == "Fabricantes").Items.Count);
    }

    [Fact]
    public async Task Promotions_AreOnlyTheDiscountedProductsOfTheBranchOffice()
    {
        var bogota = await SearchAsync(Ops.ProductStoreManager.StoreLandingSearch, new() { SortSetting = SortSetting.HigherDiscountPercentage });
        var medellin = await SearchAsync(Ops.ProductStoreManager.StoreLandingSearch, new() { BranchOfficeId = Medellin });

        Assert.Equal([25m, 15m, 10m, 10m, 5m], bogota.Results.Select(r => r.ProductStoreInformation.DiscountPercentage));
        Assert.All(bogota.Results, r => Assert.True(r.ProductStoreInformation.NewPrice < r.ProductStoreInformation.Price));
        Assert.Contains("Agua con gas 600 ml", Names(medellin));
        Assert.DoesNotContain("Agua con gas 600 ml", Names(bogota));
    }
}
