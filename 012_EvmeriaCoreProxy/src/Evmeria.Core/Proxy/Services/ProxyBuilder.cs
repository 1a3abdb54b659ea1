/*
 * Maps each configured server name to the implementation types used for ISecurityProxy and
 * IOperationProxy, and hands out instances by interface and request. The map is built once, in the
 * static constructor, from ApiHelper.ServerConfigs. For each server and interface, the type comes
 * from an explicit type name, from the Stub strategy, or from the REST default. GetProxy looks up
 * the request's server, checks the interface and resolves the stored type through
 * DependencyLocator.
 */
using Evmeria.Core.Api;
using Evmeria.Core.Api.Helpers;
using Evmeria.Core.Exception;
using Evmeria.Core.Extensions;
using Evmeria.Core.IoC;
using Evmeria.Core.Proxy.Interfaces;
using Evmeria.Core.Proxy.Services.Rest;
using Evmeria.Core.Proxy.Services.Stub;

namespace Evmeria.Core.Proxy.Services
{
    /// <summary>
    /// Proxy Builder.
    /// </summary>
    internal static class ProxyBuilder
    {
        #region Private members.
        
        /// <summary>
        /// Keyed by interface name. The object slot can hold an instance, but LoadProxies leaves it
        /// null.
        /// </summary>
        private class ProxyItemContainer : Dictionary<string, (Type ProxyType, object? Proxy)>
        {
        }
        private class ProxyContainer : Dictionary<string, ProxyItemContainer>
        {
        }
       
        private static readonly ProxyContainer _proxyContainer;

        #endregion

        #region Constructors.

        /// <summary>
        /// Runs before the first GetProxy call. An exception thrown while loading surfaces as a
        /// TypeInitializationException.
        /// </summary>
        static ProxyBuilder()
        {
            _proxyContainer = [];
            LoadProxies();
        }

        #endregion

        #region Public methods.
        /// <summary>
        /// Gets a proxy per type and current configuration.
        /// </summary>
        /// <typeparam name="T">Proxy type to be created.</typeparam>        
        /// <returns>Proxy instance.</returns>
        public static T GetProxy<T>(Request? request)
        {
            // Used when the request is null or names no server. This name must still exist in the
            // server configuration.
            string serverName = "DefaultServer";
            if (request is not null && !string.IsNullOrEmpty(request.ServerName))
            {
                serverName = request.ServerName;
            }

            if (!_proxyContainer.ContainsKey(serverName))
            {
                throw new EvmeriaException($"There is not server configuration for {serverName}. Please add the server URL with the key {serverName} in the server config file.");
            }

            var types = _proxyContainer[serverName];
            // The interface's simple name, for example "ISecurityProxy" for
            // GetProxy<ISecurityProxy>. It matches the nameof keys written by LoadProxies.
            var key = typeof(T).Name;

            if (!types.ContainsKey(key))
            {
                throw new ProxyException("The server or proxy strategy were not found in the ServerConfig file.");
            }
            var (proxyType, proxy) = types[key];

            if (!typeof(T).IsAssignableFrom(proxyType))
            {
                throw new ProxyException($"The type {proxyType.Name} does not implement the correct interface {key}.");
            }

            // The slot is null after loading, so this resolves through DependencyLocator on every
            // call. The result is assigned only to the local and is not stored in the container.
            proxy ??= DependencyLocator.GetInstance<object>(proxyType);

            return (T)proxy;
        }

        /// <summary>
        /// Loads all proxies.
        /// </summary>
        private static void LoadProxies()
        {
            //Load the servers from the ServerConfig.
            var servers = ApiHelper.ServerConfigs.ToList();
            foreach (ServerConfig server in servers)
            {
                Type? securityProxyType;
                Type? operationProxyType;

                //Resolve proxies
                if (server.EndPointConfiguration.ProxyTypes != null && !string.IsNullOrEmpty(server.EndPointConfiguration.ProxyTypes.SecurityProxy))
                {
                    // An explicit type name in the config takes precedence over Strategy.
                    // Type.GetType needs an assembly-qualified name unless the type lives in the
                    // calling assembly or the core library.
                    securityProxyType = Type.GetType(server.EndPointConfiguration.ProxyTypes.SecurityProxy);
                }
                else if (!string.IsNullOrEmpty(server.EndPointConfiguration.Strategy) && server.EndPointConfiguration.Strategy.Equals("Stub"))
                {
                    // Strategy must equal "Stub" exactly, because the comparison is ordinal and
                    // case-sensitive. Any other value, or none, selects the REST proxy.
                    securityProxyType = typeof(StubSecurityProxy);
                }
                else
                {
                    securityProxyType = typeof(RestSecurityProxy);
                }

                if (server.EndPointConfiguration.ProxyTypes != null && !string.IsNullOrEmpty(server.EndPointConfiguration.ProxyTypes.OperationProxy))
                {                    
                    operationProxyType = Type.GetType(server.EndPointConfiguration.ProxyTypes.OperationProxy);
                }
                else if (!string.IsNullOrEmpty(server.EndPointConfiguration.Strategy) && server.EndPointConfiguration.Strategy.Equals("Stub"))
                {
                    operationProxyType = typeof(StubOperationProxy);
                }
                else
                {                    
                    operationProxyType = typeof(RestOperationProxy);
                }

                // This is an indexer assignment, so a later server with the same Name replaces an
                // earlier one.
                _proxyContainer[server.Name] = new ProxyItemContainer
                {
                    { nameof(ISecurityProxy), (securityProxyType, null) },
                    { nameof(IOperationProxy), (operationProxyType, null) },                    
                };
            }
        }

        #endregion
    }

}
