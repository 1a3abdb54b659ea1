using Newtonsoft.Json;

namespace Evmeria.Core.Network.Entity
{
    /// <summary>
    /// An address of this device, local or as the backend sees it, or the error that kept it from being known.
    /// </summary>
    public class DeviceIPAddress
    {
        public string Type { get; set; }

        public string IPAddress { get; set; }

        [JsonIgnore]
        public System.Exception Exception { get; set; }

        public bool HasErrors => Exception != null;
    }

    public class DeviceIPAddressCollection : List<DeviceIPAddress>
    {
    }
}
