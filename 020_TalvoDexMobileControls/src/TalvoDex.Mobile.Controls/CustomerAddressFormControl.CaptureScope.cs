/*
 * Gives the private nested CaptureScope class of CustomerAddressFormControl a public parameterless
 * constructor that runs no statements of its own.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices.Sensors;
using Evmeria.Core.IoC;
using FFImageLoading.Maui;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Core.Shared;
using TalvoDex.Mobile.Converters;
using TalvoDex.Mobile.Resources;
using TalvoDex.Mobile.Services;
using TelerikUI = Telerik.Maui.Controls;

namespace TalvoDex.Mobile.Controls;

public partial class CustomerAddressFormControl : ContentView
{
    private sealed partial class CaptureScope
    {
        /// <summary>
        /// Takes no arguments and has an empty body, so creating a CaptureScope does no work in
        /// this constructor.
        /// </summary>
        public CaptureScope()
        {
        }
    }
}
