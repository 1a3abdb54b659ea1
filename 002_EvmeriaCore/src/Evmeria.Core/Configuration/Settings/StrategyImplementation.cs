/*
 * Key and Value pair with a Lifespan that starts empty, not null.
 */
namespace Evmeria.Core.Configuration.Settings
{
    public class StrategyImplementation
    {
        public string Key { get; set; }
        public string Value { get; set; }
        public string Lifespan { get; set; } = string.Empty;
    }
}
