/*
 * A list of server configs that can be searched by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Evmeria.Core.Api
{
    public class ServerConfigs : List<ServerConfig>
    {
        /// <summary>
        /// Returns the first config whose Name equals serverName exactly, or null when none
        /// matches.
        /// </summary>
        public ServerConfig this[string serverName] => this.FirstOrDefault(serverConf => serverConf.Name.Equals(serverName));
    }
}
