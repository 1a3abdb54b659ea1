/*
 * Declares a reusable MAUI content view whose layout comes from its paired XAML markup; the
 * code-behind only builds that markup and adds no behavior of its own.
 */
using Evmeria.Core.Extensions;
using Evmeria.Core.IoC;
using Evmeria.Core.IoC.Interfaces;
using Evmeria.Mobile.Core;
using CommunityToolkit.Maui.Extensions;
using FFImageLoading.Maui;
using Microsoft.Maui.Controls.Xaml;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces.Core;
using TalvoDex.Core.Shared.Converters;
using TalvoDex.Core.Shared.Models;
using TalvoDex.Mobile.Services.Api.Interfaces;
using TalvoDex.Mobile.StaticDatas;
using TalvoDex.Mobile.ViewModels;


namespace TalvoDex.Mobile.Controls;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SignUpBasicInformationAndAddressControl : ContentView
{
	public SignUpBasicInformationAndAddressControl()
	{
		// Builds the elements declared in the XAML, so it has to run before any code uses those
		// elements.
		InitializeComponent();
	}
}
