/*
 * Loads a XAML-defined view and hands the hosting page down to the rating control it contains.
 */
using Microsoft.Maui.Controls;
using System.Runtime.CompilerServices;


namespace TalvoDex.Mobile.Controls;

public partial class MyOrdersCollectionControl : ContentView
{
    public MyOrdersCollectionControl()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Passes the page on unchanged; this view keeps no reference to it.
    /// </summary>
    public void SetParent(ContentPage parentPage)
    {
        uxRatingControl.SetParent(parentPage);
    }
}
