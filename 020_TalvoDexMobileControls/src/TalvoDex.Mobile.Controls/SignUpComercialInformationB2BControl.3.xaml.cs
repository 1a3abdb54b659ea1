using Microsoft.Maui.Controls.Xaml;
using TalvoDex.Core.DTO;
using Request = Evmeria.Core.Api.Models.Request;
using PickerPopup = Telerik.Maui.PickerPopup;
using TalvoDex.Mobile.Entity;
using Evmeria.Mobile.Core.Services;
using TalvoDex.Core.FrontOffice.Interfaces;
using Evmeria.Core.IoC;
using TalvoDex.Mobile.Services.LocationSvc;
using TalvoDex.Core.FrontOffice.DTO.Location;
using Evmeria.Core.Extensions;
using FS = TalvoDex.Mobile.Entity.OsmMapFeature.FeatureSearch;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Services.FullTextSearch;
using TalvoDex.Mobile.Services.KeyVaultSvc;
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
