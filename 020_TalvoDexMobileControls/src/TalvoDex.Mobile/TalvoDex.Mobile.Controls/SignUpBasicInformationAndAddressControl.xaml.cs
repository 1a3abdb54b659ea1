using CommunityToolkit.Maui.Extensions;
using CommunityToolkit.Maui.Views;
using TalvoDex.Core.DTO;
using TalvoDex.Core.Shared;
using TalvoDex.Mobile.Controls.Components.Calendar;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Helpers;
using TalvoDex.Mobile.Popups;
using Telerik.Maui.Controls.AutoComplete;
using Telerik.Maui.Controls.MaterialTextBox;

namespace TalvoDex.Mobile.Controls;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SignUpBasicInformationAndAddressControl : ContentView
{ }
