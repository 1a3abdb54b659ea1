namespace TalvoDex.Mobile.Controls;

/// <summary>
/// Gap (missing from the first commit): the gift bonus notice of ShoppingCartView, which binds its visibility to the
/// view model; it shows the bonus text of the binding context's GiftBonusText.
/// </summary>
public class GiftBonusControl : ContentView
{
    public GiftBonusControl()
    {
        var label = new Label();
        label.SetBinding(Label.TextProperty, "GiftBonusText");
        Content = label;
    }
}
