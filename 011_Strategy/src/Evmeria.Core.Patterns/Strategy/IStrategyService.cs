/*
 * Contract for resolving an implementation of a strategy type by key.
 */
namespace Evmeria.Core.Patterns;
public interface IStrategyService
{
    ResponseStrategy<TStrategy> GetStrategy<TStrategy>(string key);

}
