/*
 * Builds request objects for the API and works out which server and endpoint URL they go to, all
 * from configuration. The server list is loaded from its configuration section the first time it
 * is needed. The static constructor reads that list at once, so configuration must be ready before
 * any member of this class is touched. Requests go to the server marked as default, or to the name
 * "DefaultServer" when no server is marked. Each server's endpoint URL is built once and then
 * served from a cache that lasts for the life of the process.
 */
using Evmeria.Core.Api.Enums;
using Evmeria.Core.Configuration;
using Evmeria.Core.Extensions;
using Evmeria.Core.Serialization;
using Evmeria.Core.Shared.Enums;
using System;
using System.Collections.Concurrent;
using System.Linq;

namespace Evmeria.Core.Api.Helpers
{
    public static class ApiHelper
    {
        private const string ServerConfigsKey = "ServerConfigs";
        /// <summary>
        /// Replaced in the static constructor by the name of the first server marked IsDefault; it
        /// stays "DefaultServer" when no server is marked.
        /// </summary>
        private static readonly string DefaultServerName = "DefaultServer";
        private static ServerConfigs _serverConfigs;
        /// <summary>
        /// Cache of built endpoint URLs keyed by server name. An entry is never replaced, so
        /// changes to a server's endpoint settings after its first lookup are not seen while the
        /// process runs.
        /// </summary>
        private static readonly ConcurrentDictionary<string, string> _apiUrlContainer = new ConcurrentDictionary<string, string>();

        static ApiHelper()
        {
            var config = ServerConfigs.FirstOrDefault(serverConfig => serverConfig.IsDefault);
            
            if (config != null)
            {
                DefaultServerName = config.Name;
            }
        }

        public static LoginRequest GetLoginRequest(string userName, string password)
        {
            return GetLoginRequest(userName, password, Guid.Empty);
        }

        public static LoginRequest GetLoginRequest(string userName, string password, Guid systemDefId)
        {
            return GetLoginRequest(userName, password, null, systemDefId);
        }

        /// <summary>
        /// The shorter overloads all end here with a null server name and Guid.Empty, so a login
        /// that names no server goes to DefaultServerName.
        /// </summary>
        public static LoginRequest GetLoginRequest(string userName, string password, string serverName, Guid systemDefId)
        {
            return new LoginRequest
            {
                Username = userName,
                Password = password,
                SystemDefId = systemDefId,
                ServerName = serverName ?? DefaultServerName
            };
        }

        public static LogOffRequest GetLogOffRequest(Token token)
        {
            return GetLogOffRequest(token, null);
        }

        public static LogOffRequest GetLogOffRequest(Token token, string serverName)
        {
            return new LogOffRequest(token)
            {
                ServerName = serverName ?? DefaultServerName
            };
        }

        public static Request GetNewApiRequest(string operationName, object payload)
        {
            return GetNewApiRequest(operationName, payload, null);
        }

        public static Request GetNewApiRequest(string operationName, object payload, Token token)
        {
            return GetNewApiRequest(operationName, null, null, null, payload, token);
        }
       
        /// <summary>
        /// Every overload ends here. The new Request already has a culture and empty Data from its
        /// constructor, and Data is replaced below.
        /// </summary>
        public static Request GetNewApiRequest(string operationName, string operationGroup = null, string serverName = null, string url = null, object payload = null, Token token = null)
        {
            Request request = new Request
            {
                AppName = ConfigurationManager.AppSettings.AppName
            };

            request.ServerName = serverName ?? DefaultServerName;
            request.Url = url;
            request.DateTime = DateTime.Now;
            // The explicit token wins. Otherwise, when the payload is itself a Request, its
            // Data.Token is reused, so wrapping an existing request keeps its session. The payload
            // object is serialized with the standard serializer into Operation.Payload.
            request.Data = new DataRequest
            {
                Token = token ?? (payload as Request)?.Data.Token,
                Operation = new Operation
                {
                    Name = operationName,
                    GroupName = operationGroup,
                    Payload = payload.Serialize(SerializerType.Standard)
                },
            };
            return request;
        }

        public static (ServerConfig ServerConfig, string ApiUrl) GetServerSettings(string serverName = "")
        {
            // A null or empty name means the default server. An unknown name gives a null config,
            // which GetApiUrl then rejects with an ApplicationException.
            var serverConfig = serverName.IsNullOrEmpty() ? GetDefaultServerConfig() : ServerConfigs[serverName];
            var apiUrl = GetApiUrl(serverConfig);
            return (ServerConfig: serverConfig, ApiUrl: apiUrl);
        }

        public static ServerConfig GetServerConfig(string serverName = "")
        {
            return serverName.IsNullOrEmpty() ? GetDefaultServerConfig() : ServerConfigs[serverName];
        }

        public static ServerConfig GetDefaultServerConfig()
        {
            return ServerConfigs[DefaultServerName];
        }

        public static string GetApiUrl(string serverName = "")
        {
            return GetApiUrl(GetServerConfig(serverName));
        }

        public static string GetApiUrl(ServerConfig serverConfig)
        {
            // Rejects both a missing config and one without a name, since the name is the cache
            // key.
            if (serverConfig == null || serverConfig.Name.IsNullOrEmpty())
            {
                throw new ApplicationException("The ServerConfig section or the Server Name in the servers json file were not found.");
            }

            if (_apiUrlContainer.ContainsKey(serverConfig.Name))
            {
                return _apiUrlContainer[serverConfig.Name];
            }

            string systemName = ConfigurationManager.AppSettings.SystemName;
            var endPointConfiguration = serverConfig.EndPointConfiguration;
            // The format takes the system name as {0}, the version as {1} and the controller as
            // {2}. For example, "{0}/api/{1}/{2}" with Sys, v1 and Main gives "Sys/api/v1/Main".
            var urlTemplate = string.Format(endPointConfiguration.PrimaryEndPointFormat, systemName, endPointConfiguration.Version, endPointConfiguration.Controller);

            // If two threads build the same entry at once, TryAdd keeps the first one, and the
            // second caller still returns its own equal string.
            _apiUrlContainer.TryAdd(serverConfig.Name, urlTemplate);

            return urlTemplate;
        }

        public static string GetDefaultApiUrl()
        {
            return GetApiUrl(DefaultServerName);
        }

        /// <summary>
        /// True when the indexer finds a config whose Name matches exactly.
        /// </summary>
        public static bool IsServerConfigExists(string serverName) => ServerConfigs[serverName] != null;

        public static ServerConfigs ServerConfigs
        {
            get
            {
                // Loaded on first access. If the section comes back null, the load is tried again
                // on the next access.
                if (_serverConfigs == null)
                {
                    _serverConfigs = ConfigurationManager.GetSection<ServerConfigs>(ServerConfigsKey);
                }
                return _serverConfigs;
            }
        }
    }
}
