/*
 * Declares a MAUI ContentView whose constructor loads its XAML-defined layout, with the
 * XamlCompilation attribute having that markup compiled at build time rather than parsed at run
 * time.
 */
using TalvoDex.Core.DTO.Availibilities;
using TalvoDex.Core.Shared.Constants;
using TalvoDex.Core.DTO.Tags;
using TalvoDex.Mobile.Controls.PopUps;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Entity.TypeSafeEnums;
using TalvoDex.Mobile.PopUps;
using TalvoDex.Mobile.Resources.Strings;
using TalvoDex.Mobile.Services.Cache;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Telerik.Maui.Controls.Compatibility;
using TalvoDex.Core.DTO.Tags.Presentation;
using TalvoDex.Core.Shared.XML.Presentation;
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Maui.Core;
using TalvoDex.Mobile.Services;
using TalvoDex.Core.Shared.XML.Definition;
using TalvoDex.Mobile.Controls.PopUps.Chat;
using TalvoDex.Mobile.Services.Availability;

namespace TalvoDex.Mobile.Controls;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SignUpComercialInformationB2BControl : ContentView
{
	/// <summary>
	/// The constructor takes no arguments, so the view can be created directly from XAML markup or
	/// from code.
	/// </summary>
	public SignUpComercialInformationB2BControl()
	{
		// This call builds the elements declared in markup. Any code that touches named elements
		// must run after it, because those fields are null until it finishes.
		this.InitializeComponent();
	}
}
