using Evmeria.Core.IoC;
using Evmeria.Mobile.Core;
using TalvoDex.Mobile.Shared.ViewModels;

namespace TalvoDex.Mobile.Shared.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class MyTipsView : ContentPage
{
    public MyTipsView()
    {
        InitializeComponent();

        RatingPopup.OutsideBackgroundColor = Color.FromRgba(128, 128, 128, 64); // Fixed transparency value. 

    }

    private void RadButton_Clicked(object sender, EventArgs e)
    {
        RatingPopup.IsOpen = false;
    }

    private void uxSearchTipBar_TextChanged(object sender, TextChangedEventArgs e)
    {
        var searchedTerm = ((SearchBar)sender).Text;
        GetViewModel<MyTipsViewModel>().SearchTip(searchedTerm);
    }
}
