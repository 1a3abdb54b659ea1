namespace Evmeria.Core.Logger.Entity
{
    /// <summary>
    /// Represents the structure for logger parameters for logical use.
    /// </summary>
    internal class LoggerParameter
    {
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the format.
        /// </summary>
        public string Format { get; set; }
    }
}
