/*
 * One server entry. Name is both the lookup key and the URL cache key, IsDefault marks the default
 * server, and EndPointConfiguration supplies the URL format, version and controller.
 */
using Evmeria.Core.Configuration;
using Evmeria.Core.Extensions;

namespace Evmeria.Core.Api
{
    public class ServerConfig
    {
        public string Name { get; set; }
        public bool IsDefault { get; set; }
        public EndPointConfiguration EndPointConfiguration { get; set; }
    }
}
