/*
 * Code-behind for a completed-sign-up page that only loads its XAML layout.
 */
using Evmeria.Mobile.Core;
using ContentPage = Evmeria.Mobile.Core.ContentPage;
using TalvoDex.Mobile.Resources.Helpers;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Shared.ViewModels;

namespace TalvoDex.Mobile.Shared.Views;

public partial class SignUpCompletedB2BView : ContentPage
{
	public SignUpCompletedB2BView()
	{
		InitializeComponent();
    }
}
