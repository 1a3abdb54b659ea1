namespace TalvoDex.Mobile.Controls;

/// <summary>
/// Gap (missing from the first commit): the list of a kit's components in KitProductView (x:Name
/// uxKitProductCatalogControl), laid out in a grid of one row per list (the regular components, then the gifts of
/// KitProductViewModel); KitProductView asks it to lay out its rows again (<see cref="SetGridRowDefinition"/>) once the
/// kit is loaded. Each component shows its name, price and quantity; tapping the quantity opens the quantity popup
/// (OpenProductNumericInputPopupCommand of the binding context).
/// </summary>
public class KitProductCatalogControl : ContentView
{
    private readonly Grid _grid = new();

    public KitProductCatalogControl()
    {
        _grid.Children.Add(ComponentList("uxRegularComponents", "RegularProductKitItems"));
        var gifts = ComponentList("uxGiftComponents", "GiftProductKitItems");
        Grid.SetRow(gifts, 1);
        _grid.Children.Add(gifts);
        Content = _grid;
    }

    private CollectionView ComponentList(string name, string itemsPath)
    {
        var list = new CollectionView { StyleId = name };
        list.SetBinding(ItemsView.ItemsSourceProperty, itemsPath);
        list.ItemTemplate = new DataTemplate(() =>
        {
            var quantity = new Label { StyleId = "uxComponentQuantity" };
            quantity.SetBinding(Label.TextProperty, "ItemQuantity");
            var tap = new TapGestureRecognizer();
            tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.OpenProductNumericInputPopupCommand", source: this));
            tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
            quantity.GestureRecognizers.Add(tap);
            var nameLabel = new Label();
            nameLabel.SetBinding(Label.TextProperty, "KitInformation.Name");
            var price = new Label();
            price.SetBinding(Label.TextProperty, "KitInformation.PriceFormatted");
            return new HorizontalStackLayout { nameLabel, price, quantity };
        });
        return list;
    }

    /// <summary>One automatic row for each child of the grid.</summary>
    public void SetGridRowDefinition()
    {
        _grid.RowDefinitions.Clear();
        for (int i = 0; i < _grid.Children.Count; i++)
            _grid.RowDefinitions.Add(new RowDefinition(GridLength.Auto));
    }
}
