using Microsoft.Maui.Controls.Xaml;

namespace TalvoDex.Mobile.Shared.Views;

/// <summary>
///     The MyExternalOrdersView View
/// </summary>
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class MyExternalOrdersView
{
    /// <summary>
    /// Initializes a new instance of the <see cref="MyExternalOrdersView" /> class.
    /// </summary>
    public MyExternalOrdersView()
    {
        InitializeComponent();
        uxMyOrdersCollectionControl.SetParent(this);
        PopupDateFilter.OutsideBackgroundColor = Color.FromRgba(128, 128, 128, 64);
    }
}
