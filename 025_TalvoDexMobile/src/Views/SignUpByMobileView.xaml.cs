/*
 * Code-behind for a mobile sign-up page that only loads its XAML-defined layout; no logic or event
 * wiring lives here.
 */
using Evmeria.Mobile.Core;
using ContentPage = Evmeria.Mobile.Core.ContentPage;
using Evmeria.Mobile.Core.Controls;
using Evmeria.Mobile.Core.Enums;
using Evmeria.Mobile.Core.Interfaces;
using TalvoDex.Mobile.Controls;
using TalvoDex.Mobile.Resources.Helpers;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Shared.ViewModels;

namespace TalvoDex.Mobile.Shared.Views;

public partial class SignUpByMobileView : ContentPage
{    
    public SignUpByMobileView()
	{
        InitializeComponent();
    }
}
