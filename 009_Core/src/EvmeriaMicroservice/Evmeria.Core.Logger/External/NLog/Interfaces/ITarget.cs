using NLog.Targets;

namespace Evmeria.Core.Logger.External.NLog.Interfaces
{
    /// <summary>
    /// Represents a wrapper around an NLog target.
    /// </summary>
    internal interface ITarget
    {
        /// <summary>
        /// Gets the <see cref="Target"/>.
        /// </summary>
        Target Target { get; }

        /// <summary>
        /// Gets the name.
        /// </summary>
        string Name { get; }
    }
}
