/*
 * Creates log targets for each logger type through one lazily built factory instance. Its resolver
 * turns a key plus an argument array into a file or database target.
 */
using Evmeria.Core.Configuration.Settings;
using Evmeria.Core.Logger.External.NLog.Interfaces;
using Evmeria.Core.Logger.External.NLog.Targets;
using Evmeria.Core.Logger.Loggers;
using Evmeria.Core.Shared.Factory;
using System;

namespace Evmeria.Core.Logger.External.NLog.Factory
{
    internal class TargetFactory : GenericFactory<LoggerType, ITarget>
    {
        public static TargetFactory Instance => SingletonInstance.Value;

        /// <summary>
        /// Lazy's default thread-safe mode builds the single instance once, on first access.
        /// </summary>
        private static readonly Lazy<TargetFactory> SingletonInstance = new Lazy<TargetFactory>(() => new TargetFactory());

        private TargetFactory()
        {
            ResolverExpression = (key, args) =>
            {
                // Callers must pass a LoggerBase first and a LoggerLevel second, or these casts
                // throw.
                var loggerBase = (LoggerBase)args[0];
                var loggerLevel = (Evmeria.Core.Configuration.Settings.LoggerLevel)args[1];

                // Any key other than File or Database resolves to null.
                return key switch
                {
                    LoggerType.File     => new FileTarget(loggerBase, loggerLevel),
                    LoggerType.Database => new DatabaseTarget(loggerBase, loggerLevel),
                    _ => null,
                };
            };
        }
    }
}
