/*
 * Event data pairing an optional changed branch office with a label for its source.
 */
using Evmeria.Core.Api;
using System;

namespace TalvoDex.Mobile.Services.Helpers;

public class BranchOfficeChangedArgs : EventArgs
{
    public BranchOffice? BranchOffice { get; set; }
    public string Source { get; set; } = string.Empty;
}
