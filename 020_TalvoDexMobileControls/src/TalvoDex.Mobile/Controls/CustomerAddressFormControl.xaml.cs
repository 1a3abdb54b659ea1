/*
 * A partial ContentView that adds one public, parameterless EventHandler event for listeners to
 * subscribe to.
 */
using Evmeria.Core.Extensions;
using Evmeria.Core.IoC;
using TalvoDex.Core.DTO;
using TalvoDex.Core.Shared;
using System;
using Microsoft.Maui.Controls.Xaml;

namespace TalvoDex.Mobile.Controls;

public partial class CustomerAddressFormControl : ContentView
{
    #region Events

    /// <summary>
    /// Uses the plain EventHandler signature, so handlers receive only the sender and EventArgs,
    /// with no payload.
    /// </summary>
    public event EventHandler CustomerSelected;

    #endregion
}
