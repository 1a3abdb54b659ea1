namespace Evmeria.Core.Logger.Entity
{
    /// <summary>
    /// Contains structure of extended properties normally thought for database or customized file logging.
    /// </summary>
    public class LogExtendedProperties
    {
        /// <summary>
        /// Gets and sets the logger name.
        /// This is mainly useful for identify loggers.
        /// </summary>
        public string? LoggerName { get; set; }

        /// <summary>
        /// Gets and sets a custom traceId which is useful for all tracing about a process builder.
        /// </summary>
        public string? TraceId { get; set; }

        /// <summary>
        /// Gets and sets a custom process name which is useful for all logs about a process builder.
        /// </summary>
        public string? ProcessName { get; set; }

        /// <summary>
        /// Gets and sets a custom SubprocessName which is useful to identify logs about a SubprocessName.
        /// </summary>
        public string? SubProcessName { get; set; }

        /// <summary>
        /// Gets and sets a payload specific that we wish to log.
        /// </summary>
        public string? Payload { get; set; }

        #region Extra properties for usage

        /// <summary>
        /// Gets and sets a first extra log field at the time we require information for more parameters.
        /// </summary>
        public string? Extra1 { get; set; }

        /// <summary>
        /// Gets and sets a second extra log field at the time we require information for more parameters.
        /// </summary>
        public string? Extra2 { get; set; }

        /// <summary>
        /// Gets and sets a third extra log field at the time we require information for more parameters.
        /// </summary>
        public string? Extra3 { get; set; }
        #endregion
    }


}
