using TalvoDex.Mobile.Services;
using Telerik.Maui.Controls.Compatibility.Common;
using Telerik.Maui.Controls.Compatibility.DataControls;
using Telerik.Maui.Controls.Compatibility.DataControls.ListView;

namespace TalvoDex.Mobile.Controls;

public partial class SignUpDocumentControl : ContentView
{
    /// <summary>
    /// Shared app data service, read once from AppDataService.Current in the constructor.
    /// </summary>
    AppDataService service;
    public SignUpDocumentControl()
	{
		InitializeComponent();

        this.service = AppDataService.Current;

        // UxCityListView is created by InitializeComponent, so this subscription has to come after
        // that call or the field would still be null.
        UxCityListView.SelectionChanged += UxCityListView_SelectionChanged;
    }

    /// <summary>
    /// Builds a city list in code whose rows follow the autocomplete's filtered results and show no
    /// background or border in any state.
    /// </summary>
    private RadListView CreateCityListView()
    {
        var listView = new RadListView
        {
            StyleId = "UxCityListView",
            BackgroundColor = Colors.WhiteSmoke
        };

        // Binding to FilteredItems on UxCityRadAutoCompleteView keeps the rows in step with
        // whatever the autocomplete currently matches.
        listView.SetBinding(RadListView.ItemsSourceProperty, new Binding("FilteredItems", source: UxCityRadAutoCompleteView));
        // Uses the same selection handler as the list declared in XAML.
        listView.SelectionChanged += UxCityListView_SelectionChanged;

        // The normal, selected and pressed styles are identical, so tapping or selecting a row
        // leaves no highlight.
        listView.ItemStyle = new ListViewItemStyle
        {
            BackgroundColor = Colors.Transparent,
            BorderLocation = Location.None
        };
        listView.SelectedItemStyle = new ListViewItemStyle
        {
            BackgroundColor = Colors.Transparent,
            BorderLocation = Location.None
        };
        listView.PressedItemStyle = new ListViewItemStyle
        {
            BackgroundColor = Colors.Transparent,
            BorderLocation = Location.None
        };

        // CreateCityItemView supplies a fresh view for each row the template renders.
        listView.ItemTemplate = new DataTemplate(CreateCityItemView);

        return listView;
    }

    private void UxCityListView_SelectionChanged(object? sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
    {

    }

    private void CustomRadAutoCompleteView_DisplayOptionRequested(object? sender, Telerik.Core.DisplayOptionRequestEventArgs e)
    {

    }

    private void OnTextClearedButtonClicked(object? sender, EventArgs e)
    {

    }

    private void CustomRadAutoCompleteView_SelectionResult(object? sender, Telerik.Maui.Controls.Compatibility.Primitives.AutoComplete.AutoCompleteResultSelectionEventArgs e)
    {

    }

    private void OnTextChanged(object sender, Telerik.Maui.Controls.Compatibility.Primitives.AutoComplete.AutoCompleteTextChangedEventArgs e)
    {

    }
}
