using Evmeria.Core.Api.Services.V3.Interfaces;
using Evmeria.Core.IoC;
using Microsoft.Maui.Controls;
using TalvoDex.Core.DTO;
using TalvoDex.Core.Shared.Enums;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Controls;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Services.API.V2.Interfaces;
using TalvoDex.Mobile.Services.API.V3.Interfaces;
using TalvoDex.Mobile.Services.Impl;

namespace TalvoDex.Mobile.Controls;

public partial class SignUpComercialInformationB2BControl : ContentView {
    private bool hasFetchedFromApi = false;
    private string _storeId;
}
