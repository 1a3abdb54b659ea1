/*
 * Reusable orders view whose XAML bindings use the control itself as their source.
 */
using TalvoDex.Mobile.Entity;

namespace TalvoDex.Mobile.Controls;

public partial class MyOrdersControl : ContentView
{
    public MyOrdersControl()
    {
        // Set before InitializeComponent loads the XAML.
        BindingContext = this;       
        InitializeComponent();
    }
}
