namespace Evmeria.Core.Logger.Factory
{
    using Evmeria.Core.Logger.Loggers;

    /// <summary>
    /// Find an instance of the appropiate logger to resolve.
    /// </summary>
    internal class LoggerResolver : FactoryResolver<LoggerBase, LoggerType>
    {
        /// <inheritdoc />
        public override LoggerBase Resolve(LoggerType resolver)
        {
            return resolver switch
            {
                LoggerType.File => new FileLogger(),
                LoggerType.Database => new DatabaseLogger(),
                _ => null
            };
        }
    }
}
