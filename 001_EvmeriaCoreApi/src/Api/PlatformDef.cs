using System;

namespace Evmeria.Core.Api
{
    /// <summary>
    /// Platform Definition base class.
    /// </summary>
    public abstract class PlatformDefBase
    {
        /// <summary>
        /// Gets the definition for Android platforms.
        /// </summary>
        public virtual Guid? Android { get; }
        /// <summary>
        /// Gets the definition for Apple IOS platforms.
        /// </summary>
        public virtual Guid? iOS { get; }
        /// <summary>
        /// Gets the definition for Web platforms.
        /// </summary>
        public virtual Guid? Web { get; }
    }
}
