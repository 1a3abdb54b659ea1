using System.Threading.Tasks;
using System.Windows.Input;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Mapper;

namespace TalvoDex.Mobile.Shared.ViewModels
{
    /// <summary>
    /// Gap (missing from the first commit): the handlers that ProductDetailViewModel subscribes to the related-product
    /// sections: a card whose quantity the user changed is added to the cart with that quantity, through the view
    /// model's own AddProductCardAsync. The heart of a related card (RelatedProductControl) opens the favorite list
    /// popup (FavoriteListPopupControl) with the customer's lists, and the chosen list takes the product.
    /// </summary>
    internal partial class ProductDetailViewModel
    {
        private ICommand? _addRelatedProductCardToFavoritesCommand;
        private ICommand? _saveProductInFavoriteListCommand;
        private RelatedProductStoreCardUI? _favoriteProductCard;

        private async void RelatedProductSectionProductStoreCardCollection_ItemChanged(object? sender, RelatedProductStoreCardItemChangedArgs e)
        {
            if (e?.Item != null) await AddProductCardAsync(e.Item, "RelatedProduct", overrideQuantity: true);
        }

        private async void PromotionRelatedProductSectionProductStoreCardCollection_ItemChanged(object? sender, RelatedProductStoreCardItemChangedArgs e)
        {
            if (e?.Item != null) await AddProductCardAsync(e.Item, "PromotionRelatedProduct", overrideQuantity: true);
        }

        /// <summary>The heart of a related card: opens the favorite list popup with the customer's lists.</summary>
        public ICommand AddRelatedProductCardToFavoritesCommand => _addRelatedProductCardToFavoritesCommand ??=
            new Command<RelatedProductStoreCardUI>(async productCard => await OpenFavoriteListPopupAsync(productCard));

        /// <summary>A list chosen in the favorite list popup takes the product.</summary>
        public ICommand SaveProductInFavoriteListCommand => _saveProductInFavoriteListCommand ??=
            new Command<FavoriteListUI>(async list => await SaveProductInFavoriteListAsync(list));

        /// <summary>The customer's favorite lists, shown by the favorite list popup.</summary>
        public FavoriteListUICollection FavoriteListCollection => _favoriteListModel.FavoriteListCollection;

        /// <summary>A guest has no favorite lists: the hearts are hidden.</summary>
        public bool HideAddProductToFavorites => !IsUserAuthenticated;

        private Task OpenFavoriteListPopupAsync(RelatedProductStoreCardUI productCard) => ExcecuteFuncAsync(async () =>
        {
            await _favoriteListModel.LoadAllAsync(PrimaryColor);
            _favoriteProductCard = productCard;
            AddProduct(productCard);
        });

        private Task SaveProductInFavoriteListAsync(FavoriteListUI list) => ExcecuteFuncAsync(async () =>
        {
            IsPopupOpen = false;
            var response = await _favoriteListModel.SaveProductAsync(list, ProductMapper.ToOrderItemUI(SelectedProductCard!, PrimaryColor));
            if (response.Successful)
                _favoriteProductCard!.InFavoriteList = true;
            await _deviceCommunicatorService.PopupAlertAsync(Title, response.Message);
        });
    }
}
