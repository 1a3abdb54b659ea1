using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using TalvoDex.Core.DTO;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Resources;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Core.Shared;
using Evmeria.Mobile.Core.Api;
using Evmeria.Core.IoC;
using Evmeria.Core.Api;
using Evmeria.Core.Extensions;
using System.Runtime.CompilerServices;
using Telerik.Maui.Controls.Compatibility;

namespace TalvoDex.Mobile.Controls;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SignUpBasicInformationAndAddressControl : Microsoft.Maui.Controls.ContentView
{
}
