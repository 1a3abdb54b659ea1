/*
 * Code-behind for a page whose XAML is compiled ahead of time; its base is Evmeria's ContentPage,
 * not MAUI's.
 */
using Evmeria.Mobile.Core;
using ContentPage = Evmeria.Mobile.Core.ContentPage;
using Microsoft.Maui.Controls.Xaml;
using TalvoDex.Mobile.Resources;
using TalvoDex.Mobile.Shared.ViewModels;

namespace TalvoDex.Mobile.Shared.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SignUpOptionView : ContentPage
{
    public SignUpOptionView()
	{
        // Builds the controls declared in the XAML; without it the page shows nothing.
        InitializeComponent();
    }
}
