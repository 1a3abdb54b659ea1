/*
 * Declares part of a MAUI ContentView control whose only state here is a boolean flag and a string
 * identifier.
 */
using Evmeria.Core.IoC;
using Microsoft.Maui.Controls;
using TalvoDex.Core.DTO;
using TalvoDex.Core.Shared.Enums;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Controls;
using TalvoDex.Mobile.Services;

namespace TalvoDex.Mobile.Controls;

public partial class SignUpComercialInformationB2BControl : ContentView {
    private bool hasFetchedFromApi = false;
    /// <summary>
    /// Defaults to null until something assigns it.
    /// </summary>
    private string _storeId;
}
