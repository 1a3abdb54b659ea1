namespace TalvoDex.Mobile.Controls;

/// <summary>
/// Gap (missing from the first commit): the marking (personalisation) specifications shown by MarkingView and
/// MarkingEditView, which bind its visibility to HasMarkingSpecs; it lists the binding context's MarkingSpecsTypes.
/// </summary>
public class MarkingSpecsControl : ContentView
{
    public MarkingSpecsControl()
    {
        var list = new CollectionView();
        list.SetBinding(ItemsView.ItemsSourceProperty, "MarkingSpecsTypes");
        list.ItemTemplate = new DataTemplate(() =>
        {
            var title = new Label();
            title.SetBinding(Label.TextProperty, "Title");
            return title;
        });
        Content = list;
    }
}
