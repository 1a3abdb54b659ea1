using Evmeria.Core.Entities;
using TalvoDex.Core.Companies;
using TalvoDex.Core.ControlPanelInterfaces;
using TalvoDex.Core.Enums;
using TalvoDex.Core.Enums.Search;
using TalvoDex.Core.FrontOffice.DTO.Companies;
using TalvoDex.Core.FrontOffice.DTO.Customers;
using TalvoDex.Core.FrontOffice.DTO.Requests;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Core.FrontOffice.Interfaces.GeneralData;
using TalvoDex.Core.FrontOffice.Interfaces.SignUp;
using TalvoDex.Core.FrontOffice.Interfaces.Stores;
using TalvoDex.Core.Requests;
using TalvoDex.Core.Shared.Customers;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Entity.Requests;
using TalvoDex.Mobile.Entity.Search;
using TalvoDex.Mobile.Resources;
using TalvoDex.Mobile.Resources.Language;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Services.Interfaces.Offers;
using TalvoDex.Mobile.Views;
using TalvoDex.Mobile.Views.Filters;
using Microsoft.Maui.Controls;
using Telerik.Maui.Controls.Compatibility;


namespace TalvoDex.Mobile.Controls;

public partial class SignUpComercialInformationB2BControl : ContentView
{
    private sealed partial class ft
    {
        public ft()
        {
        }
    }
}
