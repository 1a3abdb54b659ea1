using Evmeria.Core.Base;
using Evmeria.Core.Extensions;
using Evmeria.Core.Mobile.Extensions;
using Microsoft.Maui.Controls.Xaml;
using TalvoDex.Core.DTO;
using TalvoDex.Core.Shared;
using TalvoDex.LogicEntities.FrontOffice.Interfaces;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Resources;
using TalvoDex.Mobile.Services;
using Telerik.Maui.DataControls.ListView;

namespace TalvoDex.Mobile.Controls;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SignUpComercialInformationB2BControl : ContentView
{
    string[] countryCodes = { "GB", "US", "DE", "FL", "FR", "IE", "ES", "IT", "PT", "CH", "PL", "SE", "AT", "NO", "FI", "NL", "CZ", "SK", "CA", "BE", "BG", "RO" };
}
