/*
 * Extends ResponseBase with a MAUI Location value.
 */
using Evmeria.Core.Api;
using Microsoft.Maui.Devices.Sensors;

namespace TalvoDex.Mobile.Entity
{
    public class LocationResponse : ResponseBase
    {
        public Location Location { get; set; }
    }
}
