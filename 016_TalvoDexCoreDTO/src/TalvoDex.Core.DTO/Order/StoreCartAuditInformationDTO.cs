/*
 * Holds client device and environment details sent with a cart. All five properties are free-form
 * strings and stay null unless the client fills them.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class StoreCartAuditInformationDTO
    {
        public string DeviceAddress { get; set; }

        public string OperatingSystem { get; set; }

        public string ClientIPAddress { get; set; }

        public string SystemVersion { get; set; }

        public string DeviceInformation { get; set; }

        public StoreCartAuditInformationDTO() { }
    }
}
