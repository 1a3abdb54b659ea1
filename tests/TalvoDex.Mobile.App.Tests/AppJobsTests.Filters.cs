using System.Text.RegularExpressions;
using Xunit;

namespace TalvoDex.Mobile.App.Tests;

public partial class AppJobsTests
{
    [Fact]
    public async Task ProductLists_FilterByManufacturerOrBrand_ClearTheFilter_AndSortByPrice()
    {
        await StartAtWelcomeAsync();
        await GoToStoreAsync();
        await RunAsync("tab Promos");

        // Promos: Bebidas Manantial's promotions only, then all of them again, then the cheapest first.
        Assert.Contains("Bebidas Manantial", await RunAsync("tap Filtros"));
        // The single product asserted next depends on Bebidas Manantial being at index 1.
        await RunAsync("pick uxManufacturerListView 1");
        var filtered = await RunAsync("tap Aplicar Filtro");
        Assert.Equal(["Jugo de mango 1 L"], Products(filtered));
        await RunAsync("tap Filtros");
        // Clearing the filter brings back all five promotions.
        Assert.Equal(5, Products(await RunAsync("tap Limpiar")).Count);
        await SortByPriceAsync();
        Assert.Equal("Fríjol rojo 500 g", Products(await ClearSortAsync())[0]);

        // A category of a manufacturer (SearchResultsView): Brisa's products only, then all, then the cheapest first.
        await RunAsync("tab Marcas");
        // The first pick opens the manufacturer and the second opens its category.
        await RunAsync("pick uxManufacturersList 2");
        Assert.Contains("== SearchResultsView Todo Hogar Limpio", await RunAsync("pick uxManufacturersList 0"));
        await RunAsync("tap Filtros");
        await RunAsync("pick uxBrandsListView 0");
        Assert.Equal(["Lavaloza líquido 500 ml", "Limpiador multiusos 1 L"], Products(await RunAsync("tap Aplicar Filtro")));
        await RunAsync("tap Filtros");
        Assert.Equal(4, Products(await RunAsync("tap Limpiar")).Count);
        await SortByPriceAsync();
        await ClearSortAsync();
    }

    /// <summary>Sorts the products by price, lowest first, and checks that the list follows the prices.</summary>
    private async Task SortByPriceAsync()
    {
        Assert.Contains("Precio: menor a mayor", await RunAsync("tap Ordenar"));
        await RunAsync("pick SortOptions 0");
        var sorted = await RunAsync("tap Aceptar");
        Assert.Contains("#uxSelectedSortOptionTextLabel Precio: menor a mayor", sorted);
        // The dots are thousands separators and are removed before parsing: "$ 12.500" gives
        // 12500.
        var prices = Regex.Matches(ProductLine(sorted), @"\$ ([\d.]+)").Select(m => int.Parse(m.Groups[1].Value.Replace(".", ""))).ToList();
        // Count > 1 keeps an empty or one-item list from passing as sorted.
        Assert.True(prices.Count > 1 && prices.SequenceEqual(prices.Order()), ProductLine(sorted));
    }

    /// <summary>Clears the sort option (its text is the sort button); what the host printed then.</summary>
    private async Task<string> ClearSortAsync()
    {
        await RunAsync("tap uxSelectedSortOptionTextLabel");
        var cleared = await RunAsync("tap Limpiar");
        Assert.Contains("[label] Ordenar", cleared);
        return cleared;
    }

    /// <summary>The product list's line in what the host printed last.</summary>
    private static string ProductLine(string printed)
        => printed.Split('\n').Last(l => l.Contains("#UxProductCollection"));

    /// <summary>The names of the products in the product list's line.</summary>
    private static List<string> Products(string printed)
        => ProductLine(printed).Split("#UxProductCollection ")[1].Split(" | ").Select(i => i[..i.IndexOf(" $ ")]).ToList();
}
