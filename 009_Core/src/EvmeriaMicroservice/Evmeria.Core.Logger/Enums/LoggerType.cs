namespace Evmeria.Core.Logger
{
    /// <summary>
    /// Evmeria's logger manager type enumerator.
    /// </summary>
    public enum LoggerType
    {
        /// <summary>
        /// A logging type that writes to a file.
        /// </summary>
        File        = 1,

        /// <summary>
        /// A logging type that writes to a database.
        /// </summary>
        Database    = 2,
    }
}
