using Camera.MAUI;
using CommunityToolkit.Maui.Core.Extensions;
using CommunityToolkit.Maui.Storage;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Storage;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Core.Shared.Extensions;
using TalvoDex.Mobile.CustomCell;
using TalvoDex.Mobile.Helpers;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Shared;
using System.Net.Http.Headers;

namespace TalvoDex.Mobile.Controls;

    /// <summary>
    /// Informations components specificly for B2B stores signUp
    /// </summary>
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SignUpComercialInformationB2BControl : ContentView
{
}
