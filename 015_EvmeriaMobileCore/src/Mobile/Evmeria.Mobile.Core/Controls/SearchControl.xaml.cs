/*
 * Code-behind for a content view whose layout InitializeComponent loads from XAML.
 */
namespace Evmeria.Mobile.Core.Controls;

public partial class SearchControl : ContentView
{
    public SearchControl()
    {
        InitializeComponent();
    }
}
