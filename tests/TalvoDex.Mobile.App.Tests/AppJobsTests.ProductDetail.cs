/*
 * Opens a product from the first category and adds one of its related products to the favorite
 * list "Mercado del mes". It then checks the product through the Favoritos tab and deletes it
 * again. The product's position in the list is looked up rather than assumed, because other jobs
 * may have changed the list.
 */
using Xunit;

namespace TalvoDex.Mobile.App.Tests;

/// <summary>Product detail: its related products go into a favorite list.</summary>
public partial class AppJobsTests
{
    [Fact]
    public async Task ProductDetail_SavesARelatedProductIntoAFavoriteList_WhichFavoritosThenShows()
    {
        await LogInAsync("cliente@talvodex.co");
        await WaitForPageAsync("CategoriesView");
        await RunAsync("pick UxCategoryCollectionView 0");
        await RunAsync("pick UxProductCollection 1");
        // Related product 2's favorites command opens a popup listing the customer's favorite
        // lists.
        Assert.Contains("(popup) [list] #uxFavoriteListCollectionView Mercado del mes", await RunAsync("pick uxRelatedProductsList 2 AddRelatedProductCardToFavoritesCommand"));
        Assert.Contains("Aceite de oliva 500 ml se agregó a la lista Mercado del mes.", await RunAsync("pick uxFavoriteListCollectionView 0"));
        await RunAsync("tap Ok");

        // Two backs leave the product detail and the category's product list.
        await RunAsync("back");
        await RunAsync("back");
        await WaitForPageAsync("CategoriesView");
        await RunAsync("tab Favoritos");
        await RunAsync("pick uxFavoriteRadListView 0");
        await WaitForPageAsync("FavoriteListDetailView");
        var list = await RunAsync("show");
        // The list's single line is split on " | " so the product's row index can be found.
        var products = list.Split('\n').Single(l => l.Contains("#uxFavoriteRadListView")).Split(" | ");
        var index = Array.FindIndex(products, p => p.Contains("Aceite de oliva 500 ml"));
        Assert.True(index >= 0, list);

        // The list is left as it was for the other jobs.
        await RunAsync($"pick uxFavoriteRadListView {index} DeleteProductListCommand");
        Assert.DoesNotContain("Aceite de oliva 500 ml", await RunAsync("tap Aceptar"));
        await RunAsync("back");
    }
}
