namespace Evmeria.Core.Logger
{
    /// <summary>
    /// Evmeria's logger manager level enumerator.
    /// </summary>
    public enum LoggerLevel
    {
        /// <summary>
        /// A trace log about the traceable of systems
        /// </summary>
        Trace      = 1,
        
        /// <summary>
        /// A debug log about the debug log informations
        /// </summary>
        Debug      = 2,
        
        /// <summary>
        /// Generic log informations
        /// </summary>
        Info       = 3,
        
        /// <summary>
        /// Warning logs
        /// </summary>
        Warn       = 4,
        
        /// <summary>
        /// Error logs
        /// </summary>
        Error      = 5,
    }
}
