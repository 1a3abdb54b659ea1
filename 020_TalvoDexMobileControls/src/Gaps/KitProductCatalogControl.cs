namespace TalvoDex.Mobile.Controls;

/// <summary>
/// Gap (missing from the first commit): the list of a kit's components in KitProductView (x:Name
/// uxKitProductCatalogControl), laid out in a grid of one row per component; KitProductView asks it to lay out its
/// rows again (<see cref="SetGridRowDefinition"/>) once the kit is loaded. Only that member.
/// </summary>
public class KitProductCatalogControl : ContentView
{
    private readonly Grid _grid = new();

    public KitProductCatalogControl()
    {
        Content = _grid;
    }

    /// <summary>One automatic row for each child of the grid.</summary>
    public void SetGridRowDefinition()
    {
        _grid.RowDefinitions.Clear();
        for (int i = 0; i < _grid.Children.Count; i++)
            _grid.RowDefinitions.Add(new RowDefinition(GridLength.Auto));
    }
}
