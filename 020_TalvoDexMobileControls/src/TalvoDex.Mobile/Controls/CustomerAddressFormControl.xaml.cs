using Evmeria.Core.Extensions;
using Evmeria.Core.IoC;
using Evmeria.Mobile.Clients.Pages;
using Evmeria.Mobile.Converters;
using TalvoDex.Core.DTO;
using TalvoDex.Mobile.Services.Services;
using TalvoDex.Core.FrontOffice.Interfaces.Services;
using TalvoDex.Core.FrontOffice.Interfaces.Dtos;
using TalvoDex.Core.Shared;
using TalvoDex.Core.Shared.Resources;
using TalvoDex.Core.Shared.Tools;
using TalvoDex.Mobile.Rules;
using System;
using TalvoDex.Mobile.Helpers.Managers;
using CommunityToolkit.Maui.Layouts;
using Microsoft.Maui.Controls.Xaml;

namespace TalvoDex.Mobile.Controls;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class CustomerAddressFormControl : ContentView
{
    #region Events

    public event EventHandler CustomerSelected;

    #endregion
}
