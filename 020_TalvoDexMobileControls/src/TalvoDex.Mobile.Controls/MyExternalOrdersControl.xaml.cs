/*
 * Code-behind for a content view that, when constructed, just loads its XAML-defined layout.
 */
using TalvoDex.Mobile.Entity;
using Microsoft.Maui.Networking;

namespace TalvoDex.Mobile.Controls;

public partial class MyExternalOrdersControl : ContentView
{
    public MyExternalOrdersControl()
    {
        InitializeComponent();
    }
}
