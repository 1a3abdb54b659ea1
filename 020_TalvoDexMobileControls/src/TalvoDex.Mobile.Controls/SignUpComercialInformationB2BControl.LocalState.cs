using Microsoft.Maui.Controls.Xaml;
using TalvoDex.Core.DTO;
using TalvoDex.Mobile.Entity;
using Evmeria.Mobile.Core.Services;
using TalvoDex.Core.FrontOffice.Interfaces;
using Evmeria.Core.IoC;
using Evmeria.Core.Extensions;
using TalvoDex.Mobile.Services;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Layouts;
using Telerik.Maui.Controls.Compatibility;

namespace TalvoDex.Mobile.Controls;

public partial class SignUpComercialInformationB2BControl : ContentView
{
	private sealed partial class LocalState
	{
	}
}
