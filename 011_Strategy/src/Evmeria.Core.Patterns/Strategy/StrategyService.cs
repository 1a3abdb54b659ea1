/*
 * Resolves a strategy implementation from configuration by looking up settings under the strategy
 * type's name, then an implementation by key with a Default fallback. Singleton entries are cached
 * per type and key; other entries are built on every call. Failures come back as responses instead
 * of exceptions.
 */
using System.Collections.Concurrent;
using Evmeria.Core.Configuration;
using Evmeria.Core.Extensions;
using Evmeria.Core.IoC;
using Evmeria.Core.Shared.Attributes;

namespace Evmeria.Core.Patterns;

[RegisterDependency]
public class StrategyService : IStrategyService
{
    /// <summary>
    /// Static, so every StrategyService instance shares the cached singleton responses.
    /// </summary>
    private static readonly ConcurrentDictionary<string, object> StrategyCache = new();
    
    private const string Singleton = nameof(Singleton);
    private const string Default = nameof(Default);

    public ResponseStrategy<TStrategy> GetStrategy<TStrategy>(string key)
    {
        try
        {
            var strategy = typeof(TStrategy).Name;
            var strategySettings = ConfigurationManager.StrategySettings?[strategy];
            
            if (strategySettings is null)
            {
                return GetExceptionResponse<TStrategy>("There is not configured strategy for " + strategy );
            }
            
            // When the entry for the requested key is null, the entry named Default is used
            // instead.
            var strategyImplementation = strategySettings.Implementations?[key] ?? strategySettings.Implementations?[Default];
            if (strategyImplementation is null)
            {
                return GetExceptionResponse<TStrategy>("There is not configured strategy implementation for " + key + " neither Default one.");
            }

            // Ordinal, case-sensitive match; any other lifespan yields a fresh instance per call.
            if (strategyImplementation.Lifespan.Equals(Singleton))
            {
                // Keyed by the requested key, not the resolved one, so a Default fallback is
                // cached under it: for example, type PaymentStrategy with key Card gives
                // PaymentStrategy.Card.
                var cacheName = strategy + "." + key;
                if (StrategyCache.TryGetValue(cacheName, out var cachedResponse))
                {
                    return (ResponseStrategy<TStrategy>)cachedResponse;
                }
                var response = GetImplementation<TStrategy>(strategyImplementation);
                StrategyCache[cacheName] = response;
                return response;
            }
            
            return GetImplementation<TStrategy>(strategyImplementation);
        }
        catch (System.Exception exception)
        {
            // Any exception thrown above is returned as ExceptionMessage rather than rethrown.
            return GetExceptionResponse<TStrategy>(exception.GetFullExceptionMessage());
        }
    }

    private static ResponseStrategy<TStrategy> GetImplementation<TStrategy>(Configuration.Settings.StrategyImplementation strategyImplementation)
    {
        // Returns null when the name can't be resolved, and types outside this assembly and
        // mscorlib need an assembly-qualified name.
        var type = Type.GetType(strategyImplementation.Value);

        // UserMessage carries the chosen implementation's Key.
        return new ResponseStrategy<TStrategy>
        {
            Successful = true,
            Strategy = DependencyLocator.GetInstance<TStrategy>(type),
            UserMessage = strategyImplementation.Key
        };
    }
    
    /// <summary>
    /// Only ExceptionMessage is set, so Strategy and Successful keep their defaults.
    /// </summary>
    private static ResponseStrategy<TStrategy> GetExceptionResponse<TStrategy>(string message) => new() { ExceptionMessage = message };
}
