/*
 * Code-behind for a page whose constructor only builds its markup-defined layout through
 * InitializeComponent.
 */
using Evmeria.Mobile.Core;
using ContentPage = Evmeria.Mobile.Core.ContentPage;
using TalvoDex.Mobile.Shared.ViewModels;

namespace TalvoDex.Mobile.Shared.Views;

public partial class MyOrdersOptionsView : ContentPage
{
    public MyOrdersOptionsView()
    {
        InitializeComponent();
    }
}
