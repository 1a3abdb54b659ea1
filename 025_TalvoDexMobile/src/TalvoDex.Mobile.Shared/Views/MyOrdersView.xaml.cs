/*
 * Code-behind for an orders page that builds its markup layout, then hands itself to its
 * collection control.
 */
using Evmeria.Mobile.Core;
using ContentPage = Evmeria.Mobile.Core.ContentPage;
using Evmeria.Mobile.Core.Controls;
using TalvoDex.Mobile.Shared.ViewModels;

namespace TalvoDex.Mobile.Shared.Views;

public partial class MyOrdersView : ContentPage
{
    public MyOrdersView()
    {
        InitializeComponent();
        // Must follow InitializeComponent, which creates this named control from the markup.
        uxMyOrdersCollectionControl.SetParent(this);
    }
}
