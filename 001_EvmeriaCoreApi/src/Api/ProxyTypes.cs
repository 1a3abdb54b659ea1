namespace Evmeria.Core.Api
{
    /// <summary>
    /// Represents a Proxy Types.
    /// </summary>
    public class ProxyTypes
    {
        /// <summary>
        /// Gets or sets the Fully qualified type name for the Security Proxy for the communication.
        /// </summary>
        /// <value>
        /// The Fully qualified type name.
        /// </value>
        public string SecurityProxy { get; set; }

        /// <summary>
        /// Gets or sets the Fully qualified type name for the Operation Proxy for the communication
        /// </summary>
        /// <value>
        /// The Fully qualified type name.
        /// </value>
        public string OperationProxy { get; set; }
    }
}
