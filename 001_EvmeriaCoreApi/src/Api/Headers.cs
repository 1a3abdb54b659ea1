using System.Collections.Generic;

namespace Evmeria.Core.Api
{
    /// <summary>
    /// Http Headers.
    /// </summary>
    public class Headers : Dictionary<string, string>
    {
        /// <summary>
        /// The authorization http header.
        /// </summary>
        public const string Authorization = "Authorization";

        /// <summary>
        /// Bearer Token.
        /// </summary>
        public const string Bearer = "Bearer";

        /// <summary>
        /// Return a custom object Headers.
        /// </summary>
        /// <returns>Headers.</returns>
        public static Headers New()
        {
            return new Headers();
        }
    }
}
