/*
 * A platform service marked for singleton registration. It exposes the system id from the lazily
 * loaded AppSettings, and its SetCulture does nothing.
 */
using Evmeria.Core.Shared;
using System;
using Evmeria.Core.Shared.Attributes;
using Evmeria.Core.Shared.Enums;

namespace Evmeria.Core.Configuration
{
    [RegisterDependency(Lifespan.Singleton)]
    public class DefaultPlatformService: IPlatformService
    {
        /// <summary>
        /// The first read triggers ConfigurationManager's one-time load if nothing has loaded the
        /// configuration yet.
        /// </summary>
        public Guid SystemDefId => ConfigurationManager.AppSettings.SystemDefId;
		
		/// <summary>
		/// This implementation is empty; it is virtual so that subclasses can supply the culture
		/// handling.
		/// </summary>
		public virtual void SetCulture(Culture culture, bool setCurrentThreadCulture = false) {
		}
    }
}
