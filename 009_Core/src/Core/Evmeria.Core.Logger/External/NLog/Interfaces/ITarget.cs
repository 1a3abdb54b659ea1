namespace Evmeria.Core.Logger.External.NLog.Interfaces
{
    using global::NLog.Targets;

    /// <summary>
    /// Used to implement the <see cref="Target"/> instance.
    /// </summary>
    internal interface ITarget
    {
        /// <summary>
        /// Gets the <see cref="Target"/> instance.
        /// </summary>
        public Target Target { get; }

        /// <summary>
        /// Gets the target name.
        /// </summary>
        public string Name { get; }
    }
}
