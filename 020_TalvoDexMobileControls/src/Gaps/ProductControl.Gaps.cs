using TalvoDex.Core.DTO;

namespace TalvoDex.Mobile.Controls;

/// <summary>
/// Gap (missing from the first commit): the members of <see cref="ProductControl"/> that its two code files call
/// but neither declares: the card it shows, the card's gift icon, and loading the product card into it.
/// </summary>
public partial class ProductControl
{
    /// <summary>The card's gift icon; null until the card has built it.</summary>
    public FFImageLoading.Maui.CachedImage? GiftIconMobile => ProductCardControl?.GiftIconMobile;

    private CardProductControl LoadCardProductControl() => uxCardProductControl;

    /// <summary>Shows the product card: its data, sold-out label and purchase buttons.</summary>
    public void LoadCardData(ProductStoreCardDTO? card)
    {
        ProductCardControl.BindingContext = card;
        if (GiftIconMobile != null)
            GiftIconMobile.IsVisible = card != null && GiftIconMobile.Source != null;
    }

    /// <summary>Hides the gift icon when its image fails to load.</summary>
    private void ConfigureFFImageLoadingHandlers()
    {
        if (GiftIconMobile != null)
            GiftIconMobile.Error += (s, e) => GiftIconMobile.IsVisible = false;
    }

    private void ProductControlLoaded(object? sender, EventArgs e)
    {
        if (Card != null)
            LoadCardData(Card);
    }
}
