using TalvoDex.Core.DTO.Request;
using TalvoDex.Core.DTO.Response;
using TalvoDex.Mobile.Entity.Constant;
using TalvoDex.Mobile.Services;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Media;
using Microsoft.Maui.Storage;
using Telerik.Maui.Controls;
using TalvoDex.Core.Shared.Constant;
using TalvoDex.Mobile.Resources.Translation;
using Evmeria.Mobile.Core.Service;
using Evmeria.Core.Extensions;

namespace TalvoDex.Mobile.Controls;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SignUpBasicInformationAndAddressControl : ContentView
{
}
