/*
 * A content view whose only shown behavior is loading its layout from the paired XAML, which the
 * XamlCompilation attribute compiles at build time.
 */
using alravel.Mobile.Controls.DynamicData;
using alravel.Mobile.Models.DynamicData;
using alravel.Mobile.UI;
using Microsoft.Maui.Controls.Xaml;
using TalvoDex.Core.DTO.Onboarding;
using TalvoDex.Mobile.Interfaces.OnLoad;
using TalvoDex.Mobile.Resources;
using TalvoDex.Mobile.Services;
using Telerik.Maui.Controls;
using Telerik.Maui.Controls.Compatibility;

namespace TalvoDex.Mobile.Controls;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SignUpCompleteBillingInfoControl : ContentView
{
	public SignUpCompleteBillingInfoControl()
	{
		// Builds the elements declared in the XAML, so any named child element is only set once
		// this call returns.
		InitializeComponent();
	}
}
