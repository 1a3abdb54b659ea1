/*
 * Adds to this partial control class a fixed list of two-letter country code strings, held as
 * per-instance state.
 */
using Evmeria.Core.Extensions;
using Microsoft.Maui.Controls.Xaml;
using TalvoDex.Core.DTO;
using TalvoDex.Core.Shared;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Resources;
using TalvoDex.Mobile.Services;

namespace TalvoDex.Mobile.Controls;

public partial class SignUpComercialInformationB2BControl : ContentView
{
    /// <summary>
    /// Private by default but not readonly, so the array or its entries can be replaced after
    /// construction.
    /// </summary>
    string[] countryCodes = { "GB", "US", "DE", "FL", "FR", "IE", "ES", "IT", "PT", "CH", "PL", "SE", "AT", "NO", "FI", "NL", "CZ", "SK", "CA", "BE", "BG", "RO" };
}
