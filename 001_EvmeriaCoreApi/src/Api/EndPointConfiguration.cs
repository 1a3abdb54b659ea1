namespace Evmeria.Core.Api
{
    /// <summary>
    /// Represents the EndPoint 
    /// </summary>
    public class EndPointConfiguration
    {
        /// <summary>
        /// Gets the primary endpoint that represents the scheme.{0}.org.
        /// </summary>
        /// <value>
        /// The secure endpoint.
        /// </value>
        public string PrimaryEndPointFormat { get; set; }

        /// <summary>
        /// Gets the name of the controller.
        /// </summary>
        /// <value>
        /// The name of the controller.
        /// </value>
        public string Controller { get; set; }

        /// <summary>
        /// Gets the version.
        /// </summary>
        /// <value>
        /// The version.
        /// </value>
        public string Version { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [emulate SSL connection].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [emulate SSL connection]; otherwise, <c>false</c>.
        /// </value>
        public bool EmulateSSLConnection { get; set; }

        /// <summary>
        /// Gets or sets the timeout.
        /// </summary>
        /// <value>
        /// The timeout.
        /// </value>
        public int Timeout { get; set; }

        /// <summary>
        /// Gets or sets the strategy.
        /// </summary>
        /// <value>
        /// The strategy.
        /// </value>
        public string Strategy { get; set; }

        /// <summary>
        /// Gets or sets the types of the proxy.
        /// </summary>
        /// <value>
        /// The types of the proxy.
        /// </value>
        public ProxyTypes ProxyTypes { get; set; }
    }
}
