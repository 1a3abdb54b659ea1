/*
 * Code-behind for a content view whose layout comes from its paired XAML.
 */
namespace TalvoDex.Mobile.Controls;

using Microsoft.Maui.Controls;

public partial class DeliveryPriceControl : ContentView
{
    public DeliveryPriceControl()
    {
        InitializeComponent();
    }
}
