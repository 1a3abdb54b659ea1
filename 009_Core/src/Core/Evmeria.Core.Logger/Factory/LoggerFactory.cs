namespace Evmeria.Core.Logger.Factory
{
    using Evmeria.Core.Logger.Loggers;
    using System;
    using System.Threading;

    /// <summary>
    /// Find an instance of the appropiate logger to resolve.
    /// </summary>
    internal class LoggerFactory
    {
        private readonly LoggerResolver _loggerResolver;
        private readonly ReaderWriterLockSlim _readerWriterLockSlim;

        private static readonly Lazy<LoggerFactory> LazyInstance = new(() =>
        {
            return new LoggerFactory();
        });

        /// <summary>
        /// Gets the instance of <see cref="LoggerFactory"/>
        /// </summary>
        public static LoggerFactory Instance
        {
            get { return LazyInstance.Value; }
        }

        /// <summary>
        /// Initializes a new instance of <see cref="LoggerFactory"/>.
        /// </summary>
        private LoggerFactory()
        {
            _loggerResolver = new LoggerResolver();
            _readerWriterLockSlim = new ReaderWriterLockSlim();
        }

        /// <summary>
        /// Gets an instance using the provided <see cref="LoggerType"/>.
        /// </summary>
        /// <param name="loggerType">a <see cref="LoggerType"/> value.</param>
        /// <returns>An instance of <see cref="LoggerBase"/>.</returns>
        public LoggerBase GetLogger(LoggerType loggerType)
        {
            _readerWriterLockSlim.EnterWriteLock();

            try
            {
                return _loggerResolver.Resolve(loggerType);
            }
            finally
            {
                _readerWriterLockSlim.ExitWriteLock();
            }
        }
    }
}
