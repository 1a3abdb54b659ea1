using FFImageLoading.Maui;

namespace TalvoDex.Mobile.Controls;

/// <summary>
/// Gap (missing from the first commit): the card that <see cref="ProductControl"/> shows. It carries the product's
/// gift icon (an FFImageLoading image), which the card creates once its content is ready; <see cref="ProductControl"/>
/// waits for <see cref="GiftIconMobile"/> before it loads the card's data.
/// </summary>
public class CardProductControl : ContentView
{
    public static readonly BindableProperty GiftIconMobileProperty = BindableProperty.Create(
        nameof(GiftIconMobile), typeof(CachedImage), typeof(CardProductControl), null);

    public CachedImage? GiftIconMobile
    {
        get => (CachedImage?)GetValue(GiftIconMobileProperty);
        set => SetValue(GiftIconMobileProperty, value);
    }

    protected override void OnPropertyChanged(string? propertyName = null)
    {
        base.OnPropertyChanged(propertyName);
        if (propertyName == nameof(Content) && GiftIconMobile == null && Content is Layout layout)
        {
            var giftIcon = new CachedImage { IsVisible = false };
            layout.Children.Add(giftIcon);
            GiftIconMobile = giftIcon;
        }
    }
}
