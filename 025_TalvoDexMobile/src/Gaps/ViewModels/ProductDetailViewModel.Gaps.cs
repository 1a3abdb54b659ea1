using TalvoDex.Mobile.Entity;

namespace TalvoDex.Mobile.Shared.ViewModels
{
    /// <summary>
    /// Gap (missing from the first commit): the handlers that ProductDetailViewModel subscribes to the related-product
    /// sections: a card whose quantity the user changed is added to the cart with that quantity, through the view
    /// model's own AddProductCardAsync.
    /// </summary>
    internal partial class ProductDetailViewModel
    {
        private async void RelatedProductSectionProductStoreCardCollection_ItemChanged(object? sender, RelatedProductStoreCardItemChangedArgs e)
        {
            if (e?.Item != null) await AddProductCardAsync(e.Item, "RelatedProduct", overrideQuantity: true);
        }

        private async void PromotionRelatedProductSectionProductStoreCardCollection_ItemChanged(object? sender, RelatedProductStoreCardItemChangedArgs e)
        {
            if (e?.Item != null) await AddProductCardAsync(e.Item, "PromotionRelatedProduct", overrideQuantity: true);
        }
    }
}
