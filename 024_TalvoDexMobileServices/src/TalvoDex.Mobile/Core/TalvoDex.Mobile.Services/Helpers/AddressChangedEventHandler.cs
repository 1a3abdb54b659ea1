/*
 * Event data pairing an optional changed customer address with a label for its source.
 */
using TalvoDex.Core.DTO;
using System;

namespace TalvoDex.Mobile.Services.Helpers;

public class AddressChangedArgs : EventArgs
{
    public CustomerAddressInformationDTO? Address { get; set; }
    public string Source { get; set; } = string.Empty;
}
