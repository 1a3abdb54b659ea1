/*
 * Code-behind for a sign-up completion page whose constructor only loads its XAML layout, with no
 * handlers or state.
 */
using Evmeria.Mobile.Core;
using ContentPage = Evmeria.Mobile.Core.ContentPage;
using Evmeria.Mobile.Core.Controls;
using Evmeria.Mobile.Core.Enums;
using TalvoDex.Core.DTO;
using TalvoDex.Mobile.Controls;
using TalvoDex.Mobile.Resources.Helpers;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Shared.ViewModels;

namespace TalvoDex.Mobile.Shared.Views;

public partial class SignUpCompletedNewJourneyView : ContentPage
{    
	public SignUpCompletedNewJourneyView()
	{
		InitializeComponent();
    }
}
