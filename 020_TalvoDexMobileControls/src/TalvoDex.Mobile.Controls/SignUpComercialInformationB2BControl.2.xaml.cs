using Microsoft.Maui.Storage;
using TalvoDex.Core.DTO.GenericExceptions;
using TalvoDex.Core.FrontOffice.Interfaces.Services;
using TalvoDex.Mobile.Controls.Classes;
using TalvoDex.Mobile.Entity.Classes;
using TalvoDex.Mobile.Entity.Models;
using TalvoDex.Mobile.Enums.MessageBoxEnums;
using TalvoDex.Mobile.Enums.SeguridadEnums;
using TalvoDex.Mobile.Extensions;
using TalvoDex.Mobile.Resources.Extensions;
using TalvoDex.Mobile.Resources.Resources;
using TalvoDex.Mobile.Services.Classes;
using System.Net.Http.Json;
using System.Text.Json;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using System.Net.Http;
using System.Net.Mime;
using Telerik.Maui.Controls;
using Telerik.Maui.Controls.Compatibility;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Platform;
using Application = Microsoft.Maui.Controls.Application;
using TalvoDex.Mobile.Enums;
using TalvoDex.Core.Shared.Enums.CommonEnums;
using TalvoDex.Core.Shared.Enums;
using TalvoDex.Core.Shared.Enums.CanalDistribucionEnums;

namespace TalvoDex.Mobile.Controls;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SignUpComercialInformationB2BControl : ContentView
{
}
