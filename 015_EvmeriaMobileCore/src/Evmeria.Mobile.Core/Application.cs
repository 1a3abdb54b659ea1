/*
 * Starts the app by collecting setup types from the runtime subclass and an optional
 * ApplicationStartupAttribute on it, then, in order, sets up the resource provider, registers
 * dependency modules, initialises localisation, resolves and initialises navigation, and creates
 * the app data folder. OnStart later initialises monitoring through the same service lookup.
 * InstallationId is a static, lazily created identifier that is kept in Preferences and then
 * cached for the process.
 */
namespace Evmeria.Mobile.Core
{
    using Evmeria.Core.Configuration;
    using Evmeria.Core.Extensions;
    using Evmeria.Core.IoC;
    using Evmeria.Core.Proxy;
    using Evmeria.Core.Shared.Helpers;
    using Evmeria.Mobile.Core.Attributes;
    using Evmeria.Mobile.Core.Helpers;
    using Evmeria.Mobile.Core.Interfaces;
    using System;
    using System.Linq;
    using Microsoft.Maui.Storage;
    using System.IO;

    /// <summary>
    /// Represents the maui application level class.
    /// </summary>
    public class Application : Microsoft.Maui.Controls.Application
    {
        /// <summary>
        /// Gets the navigation service.
        /// </summary>
        public static INavigationService? NavigationService { get; private set; }


        private const string _INSTALLATIONIDKEYNAME = "InstallationId";

        private static string? _installationId;

        /// <summary>
        /// Gets the application installationId.
        /// </summary>
        public static string InstallationId
        {
            get
            {
                // A non-empty cached value is returned at once, so Preferences is read only until
                // an id has been cached.
                if (_installationId.IsNullOrEmpty().Equals(false))
                {
                    return _installationId;
                }

                // The empty-string default stands for "never stored".
                var installationId = Preferences.Get(_INSTALLATIONIDKEYNAME, string.Empty);
                if (installationId.IsNullOrEmpty())
                {
                    // The new GUID is persisted at once, so later launches read back the same id
                    // instead of making another.
                    installationId = Guid.NewGuid().ToString();

                    Preferences.Set(_INSTALLATIONIDKEYNAME, installationId);
                }

                // The value is kept in the static field for every later read in this process.
                _installationId = installationId!;
                return installationId;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Application"/> class.
        /// </summary>
        public Application()
        {
            (var applicationType, var applicationCoreModules, var applicationViewRegisterTypes, var resourcesType) = GetInitializationSettings();
            // The resource type is null when the attribute is absent or leaves ResourcesType
            // unset, and the application subclass type is then used instead.
            var resourceType = resourcesType ?? applicationType;

            ConfigurationManager.ResourceFileProvider = new ResourceFileProvider(resourceType);
            // Module registration runs before NavigationService is resolved below, and before
            // OnStart resolves the monitoring service.
            DependencyLoader.Instance.Init(applicationCoreModules);
            // The resource type's full name is the base name, and the culture comes from
            // configuration.
            LocalizationHelper.Init(resourceType.FullName, resourceType, ConfigurationManager.Globalization.DefaultCulture);

            NavigationService = GetService<INavigationService>();
            NavigationService.Init(applicationViewRegisterTypes);

            var appDataDirectory = FileSystemHelper.AppDataDirectory;
            // The folder is created only when it does not exist yet.
            if (Directory.Exists(appDataDirectory).Equals(false))
            {
                Directory.CreateDirectory(appDataDirectory);
            }
        }

        /// <inheritdoc/>
        protected override void OnStart()
        {
            base.OnStart();

            GetService<IMonitoringService>().Init();
        }

        /// <summary>
        /// Gets a instance of the given service type, without need to define the namespace of coreservices.
        /// </summary>
        /// <typeparam name="TService">Server Type.</typeparam>
        /// <returns>Returns the initialized service.</returns>
        public TService GetService<TService>()
        {
            return DependencyLocator.GetInstance<TService>();
        }

        /// <summary>
        /// Returns the application type, the dependency modules, the view registration types and
        /// the optional resources type.
        /// </summary>
        private (Type, Type[], Type[], Type? resourceType) GetInitializationSettings()
        {
            var applicationType = GetType();
            var applicationCoreModules = new Type[] { typeof(SecurityProxy), typeof(Evmeria.Core.FrontOffice.Services.SecurityService), typeof(Application), typeof(Evmeria.Core.Logger.Services.LoggerService), applicationType };
            var applicationStartup = this.GetCustomAttribute<ApplicationStartupAttribute>(false);
            // The application type is always a view registration source, and attribute types are
            // only added after it.
            var applicationViewRegisterTypes = new Type[] { applicationType };
            if (applicationStartup is not null)
            {
                var viewRegisterTypes = applicationStartup.ViewRegisterTypes;
                if (viewRegisterTypes != null && viewRegisterTypes.Length > 0)
                {
                    applicationViewRegisterTypes = applicationViewRegisterTypes.Union(viewRegisterTypes).ToArray();
                }
                var serviceRegisterTypes = applicationStartup.ServiceRegisterTypes;
                if (serviceRegisterTypes != null && serviceRegisterTypes.Length > 0)
                {
                    applicationCoreModules = applicationCoreModules.Union(serviceRegisterTypes).ToArray();
                }

            }

            return (applicationType, applicationCoreModules, applicationViewRegisterTypes, applicationStartup?.ResourcesType!);
        }

    }
}
