/*
 * Builds a Telerik list view in code whose rows come from the FilteredItems property of a given
 * source object. Items look the same whether idle, selected or pressed, and selection changes go
 * to a handler on this control. The view is returned without being added to any layout, so placing
 * it is up to the caller.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

#nullable disable
namespace TalvoDex.Mobile.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SignUpDocumentControl : ContentView
    {
        /// <summary>
        /// The argument is typed object because it is used only as a binding source. The
        /// FilteredItems path is resolved at runtime, so a source without that property leaves the
        /// list empty instead of throwing.
        /// </summary>
        private Telerik.Maui.Controls.Compatibility.DataControls.RadListView CreateUxStateListView(object stateAutoCompleteView)
        {
            var root = this;
            var UxStateListView = new Telerik.Maui.Controls.Compatibility.DataControls.RadListView();
            // The view gets a fallback StyleId only when none is set.
            if (UxStateListView.StyleId == null) { UxStateListView.StyleId = "UxStateListView"; }
            var ItemStyle = new Telerik.Maui.Controls.Compatibility.DataControls.ListView.ListViewItemStyle();
            var SelectedItemStyle = new Telerik.Maui.Controls.Compatibility.DataControls.ListView.ListViewItemStyle();
            var PressedItemStyle = new Telerik.Maui.Controls.Compatibility.DataControls.ListView.ListViewItemStyle();
            UxStateListView.SetValue(Telerik.Maui.Controls.Compatibility.DataControls.RadListView.BackgroundColorProperty, global::Microsoft.Maui.Graphics.Colors.WhiteSmoke);
            // An explicit binding source ties the items to the passed object, independent of this
            // control's BindingContext.
            UxStateListView.SetBinding(Telerik.Maui.Controls.Compatibility.DataControls.RadListView.ItemsSourceProperty, new Binding("FilteredItems", source: stateAutoCompleteView));
            // Every selection change in the list is routed to this control's
            // UxStateListView_SelectionChanged.
            UxStateListView.SelectionChanged += root.UxStateListView_SelectionChanged;
            // The normal, selected and pressed styles all get a transparent background and no
            // border, so tapping an item gives no visual highlight.
            ItemStyle.SetValue(Telerik.Maui.Controls.Compatibility.DataControls.ItemStyle.BackgroundColorProperty, global::Microsoft.Maui.Graphics.Colors.Transparent);
            ItemStyle.SetValue(Telerik.Maui.Controls.Compatibility.DataControls.ItemStyle.BorderLocationProperty, global::Telerik.Maui.Controls.Compatibility.Common.Location.None);
            UxStateListView.SetValue(Telerik.Maui.Controls.Compatibility.DataControls.RadListView.ItemStyleProperty, ItemStyle);
            SelectedItemStyle.SetValue(Telerik.Maui.Controls.Compatibility.DataControls.ItemStyle.BackgroundColorProperty, global::Microsoft.Maui.Graphics.Colors.Transparent);
            SelectedItemStyle.SetValue(Telerik.Maui.Controls.Compatibility.DataControls.ItemStyle.BorderLocationProperty, global::Telerik.Maui.Controls.Compatibility.Common.Location.None);
            UxStateListView.SetValue(Telerik.Maui.Controls.Compatibility.DataControls.RadListView.SelectedItemStyleProperty, SelectedItemStyle);
            PressedItemStyle.SetValue(Telerik.Maui.Controls.Compatibility.DataControls.ItemStyle.BackgroundColorProperty, global::Microsoft.Maui.Graphics.Colors.Transparent);
            PressedItemStyle.SetValue(Telerik.Maui.Controls.Compatibility.DataControls.ItemStyle.BorderLocationProperty, global::Telerik.Maui.Controls.Compatibility.Common.Location.None);
            UxStateListView.SetValue(Telerik.Maui.Controls.Compatibility.DataControls.RadListView.PressedItemStyleProperty, PressedItemStyle);
            // The template calls LoadDocumentItemTemplate to build the content of each row.
            var template = new Microsoft.Maui.Controls.DataTemplate(LoadDocumentItemTemplate);
            UxStateListView.SetValue(Telerik.Maui.Controls.Compatibility.DataControls.RadListView.ItemTemplateProperty, template);
            return UxStateListView;
        }
    }
}
