/*
 * Loads the application's JSON settings and environment variables once, lazily and under a lock,
 * on the first access to any settings property. It then binds each known section into cached typed
 * objects. The files come either from an assigned ResourceFileProvider or from
 * Resources/Configuration under the application directory. Connect and logger settings are handled
 * separately: embedded defaults are read from the settings types' own assemblies, validated, and
 * then combined with the configured sections. Later sources override earlier ones, so environment
 * variables take precedence over every file.
 */
using Evmeria.Core.Configuration.Entity;
using Evmeria.Core.Configuration.Settings;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.FileProviders;
using System;
using System.IO;


namespace Evmeria.Core.Configuration
{
    public static class ConfigurationManager
    {
        #region Constants

        /// <summary>
        /// Depending on the branch LoadConfiguration takes, these names are looked up either as
        /// manifest resource names through ResourceFileProvider or as files on disk.
        /// </summary>
        private const string ConfigFileName = "appsettings.json";
        private const string ConnectionStringsFileName = "connectionStrings.json";
        private const string ServersFileName = "server.json";
        private const string SchedulerFileName = "schedulerSettings.json";
        private const string LoggerFileName = "loggerSettings.json";
        private const string ConnectFileName = "connectSettings.json";
        private const string CloudStorageFileName = "cloudStorageSettings.json";
        private const string EmailNotificationFileName = "emailNotificationSettings.json";
        private const string BigQueryFileName = "bigQuerySettings.json";
        private const string StrategyFileName = "strategySettings.json";
        private const string ResourceFolderName = "Resources";
        private const string ConfigurationFolderName = "Configuration";
        #endregion

        #region Props

        /// <summary>
        /// Serves as the loaded flag: LoadConfiguration returns early once this is non-null, so the
        /// fields below are filled at most once per process.
        /// </summary>
        private static IConfiguration _configuration;

        private static AppSettings _appSettings;

        private static ConnectionStringCollection _connectionStrings;

        private static EmailNotificationSettings _emailNotificationSettings;

        private static SchedulerSettings _schedulerSettings;

        private static LoggerSettings _loggerSettings;

        private static ConnectSettings _connectSettings;

        private static CloudStorageSettings _cloudStorageSettings;

        private static ZZZProjectSettings _zzzProjectSettings;

        private static Globalization _globalization;

        private static BigQuerySettingsCollection _bigQuerySettings;

        private static StrategySettingsCollection _strategySettings;

        /// <summary>
        /// Makes concurrent first accesses build the configuration only once.
        /// </summary>
        private static readonly object _balanceLock = new();
        #endregion

        /// <summary>
        /// Must be set before the first access to any loading property. Once _configuration exists,
        /// the provider is no longer consulted. When it is null, the files are read from disk
        /// instead.
        /// </summary>
        public static ResourceFileProvider ResourceFileProvider { get; set; }

        /// <summary>
        /// Every settings getter follows this pattern: trigger the lazy load, then return the
        /// cached field. As a result, each access takes the lock even after loading has finished.
        /// </summary>
        public static IConfiguration Configuration
        {
            get
            {
                LoadConfiguration();

                return _configuration;
            }
        }

        public static AppSettings AppSettings
        {
            get
            {
                LoadConfiguration();

                return _appSettings;
            }
        }

        public static ConnectionStringCollection ConnectionStrings
        {
            get
            {
                LoadConfiguration();

                return _connectionStrings;
            }
        }

        public static EmailNotificationSettings EmailNotificationServiceSettings
        {
            get
            {
                LoadConfiguration();

                return _emailNotificationSettings;
            }
        }

        public static SchedulerSettings SchedulerSettings
        {
            get
            {
                LoadConfiguration();

                return _schedulerSettings;
            }
        }

        public static LoggerSettings LoggerSettings
        {
            get
            {
                LoadConfiguration();

                return _loggerSettings;
            }
        }

        public static ConnectSettings ConnectSettings
        {
            get
            {
                LoadConfiguration();

                return _connectSettings;
            }
        }

        public static CloudStorageSettings CloudStorageSettings
        {
            get
            {
                LoadConfiguration();

                return _cloudStorageSettings;
            }
        }

        public static ZZZProjectSettings ZZZProjectSettings
        {
            get
            {
                LoadConfiguration();

                return _zzzProjectSettings;
            }
        }

        public static Globalization Globalization
        {
            get
            {
                LoadConfiguration();

                return _globalization;
            }
        }

        public static BigQuerySettingsCollection BigQuerySettings
        {
            get
            {
                LoadConfiguration();

                return _bigQuerySettings;
            }
        }

        public static StrategySettingsCollection StrategySettings
        {
            get
            {
                LoadConfiguration();

                return _strategySettings;
            }
        }

        public static string ApplicationBasePath
        {
            // This is the directory of the running application; a base of /app/ gives a
            // ResourcesPath of /app/Resources.
            get { return AppContext.BaseDirectory; }
        }

        public static string ResourcesPath
        {
            get
            {
                return Path.Combine(ApplicationBasePath, ResourceFolderName);
            }
        }
        #region Methods
        public static IConfigurationSection GetSection(string key)
        {
            // IConfiguration.GetSection returns an empty section rather than null when the key is
            // absent.
            return Configuration.GetSection(key);
        }

        /// <summary>
        /// Binds onto a freshly constructed TSection. When the key is absent, the instance keeps
        /// its constructor defaults, so callers never receive null.
        /// </summary>
        public static TSection GetSection<TSection>(string key) where TSection : new()
        {
            var section = new TSection();

            // Reads through the Configuration property. Inside LoadConfiguration this re-enters
            // the lock on the same thread, which Monitor allows, and returns at once because
            // _configuration is already set.
            ConfigurationBinder.Bind(Configuration, key, section);
            return section;
        }

        private static void LoadConfiguration()
        {
            lock (_balanceLock)
            {
                if (_configuration != null)
                {
                    return;
                }

                var builder = new ConfigurationBuilder();

                // In the resource branch, both appsettings.json and server.json are required. On
                // disk only appsettings.json is required, so a missing server.json is an error
                // only here.
                if (ResourceFileProvider != null)
                {
                    // Later sources win for the same key, so environment variables, added last,
                    // override every JSON file.
                    builder.AddJsonFile(ResourceFileProvider, ConfigFileName, optional: false, reloadOnChange: false)
                           .AddJsonFile(ResourceFileProvider, ServersFileName, optional: false, reloadOnChange: false)
                           .AddJsonFile(ResourceFileProvider, ConnectionStringsFileName, optional: true, reloadOnChange: false)
                           .AddJsonFile(ResourceFileProvider, SchedulerFileName, optional: true, reloadOnChange: false)
                           .AddJsonFile(ResourceFileProvider, LoggerFileName, optional: true, reloadOnChange: false)
                           .AddJsonFile(ResourceFileProvider, ConnectFileName, optional: true, reloadOnChange: false)
                           .AddJsonFile(ResourceFileProvider, CloudStorageFileName, optional: true, reloadOnChange: false)
                           .AddJsonFile(ResourceFileProvider, EmailNotificationFileName, optional: true, reloadOnChange: false)
                           .AddJsonFile(ResourceFileProvider, BigQueryFileName, optional: true, reloadOnChange: false)
                           .AddJsonFile(ResourceFileProvider, StrategyFileName, optional: true, reloadOnChange: false)
                           .AddEnvironmentVariables()
                           ;
                }
                else
                {
                    // Points at the Resources/Configuration folder under the application
                    // directory.
                    var path = GetConfigurationFilePath();
                    builder.SetBasePath(path)
                          .AddJsonFile(ConfigFileName)
                          .AddJsonFile(ServersFileName, optional: true)
                          .AddJsonFile(ConnectionStringsFileName, optional: true)
                          .AddJsonFile(SchedulerFileName, optional: true)
                          .AddJsonFile(LoggerFileName, optional: true)
                          .AddJsonFile(ConnectFileName, optional: true)
                          .AddJsonFile(CloudStorageFileName, optional: true)
                          .AddJsonFile(EmailNotificationFileName, optional: true)
                          .AddJsonFile(BigQueryFileName, optional: true)
                          .AddJsonFile(StrategyFileName, optional: true)
                          .AddEnvironmentVariables()
                          ;
                }
                // This is assigned before any section is bound, because GetSection<TSection> reads
                // through Configuration and would otherwise start another load.
                _configuration = builder.Build();


                _appSettings = new AppSettings(_configuration);
                _connectionStrings = GetSection<ConnectionStringCollection>("ConnectionStrings");
                _emailNotificationSettings = GetSection<EmailNotificationSettings>("EmailNotificationSettings");
                _schedulerSettings = GetSection<SchedulerSettings>("SchedulerSettings");
                _cloudStorageSettings = GetSection<CloudStorageSettings>("CloudStorageSettings");
                _zzzProjectSettings = GetSection<ZZZProjectSettings>("ZZZProjectSettings");
                _globalization = GetSection<Globalization>("Globalization");
                _bigQuerySettings = GetSection<BigQuerySettingsCollection>("BigQuerySettings");
                _strategySettings = GetSection<StrategySettingsCollection>("StrategySettings");

                // Both calls also load embedded defaults and may throw. _configuration is already
                // set by then, so later accesses skip loading and leave any field not yet assigned
                // as null.
                _connectSettings = GetConnectSettings();
                _loggerSettings = GetLoggerSettings();

            }
        }

        /// <summary>
        /// With a base of /app/, this gives /app/Resources/Configuration.
        /// </summary>
        private static string GetConfigurationFilePath()
        {
            return Path.Combine(ApplicationBasePath, ResourceFolderName, ConfigurationFolderName);
        }


        /// <summary>
        /// Reads the embedded loggerSettings.json from the assembly that defines LoggerSettings and
        /// validates it. It then passes the embedded instance and the configured section to
        /// LoggerMapper, and returns the embedded instance.
        /// </summary>
        private static LoggerSettings GetLoggerSettings()
        {
            var result = GetSection<LoggerSettings>("LoggerSettings");
            var loggerEmbeddedSettings = GetInstanceEmbeddedJsonFile<LoggerSettings>(LoggerFileName, "LoggerSettings");

            var structureIsValid = loggerEmbeddedSettings.ValidateStructure();
            if (!structureIsValid)
            {
                // All validation messages are joined with newlines into one exception, which
                // propagates out of the first settings access.
                throw new Exception(string.Join(Environment.NewLine, loggerEmbeddedSettings.Errors));
            }

            LoggerMapper.Sinchronize(loggerEmbeddedSettings, result);

            return loggerEmbeddedSettings;
        }

        /// <summary>
        /// Both the embedded defaults and the configured section must pass validation, embedded
        /// first. ConnectMapper then copies the configured values over the embedded ones, and the
        /// embedded object is returned.
        /// </summary>
        private static ConnectSettings GetConnectSettings()
        {
            var connectSettings = GetSection<ConnectSettings>("ConnectSettings");
            var embeddedJsonData = GetInstanceEmbeddedJsonFile<ConnectSettings>(ConnectFileName, "ConnectSettings");

            var authSettingStructureIsValid = embeddedJsonData.ValidateStructure();
            if (!authSettingStructureIsValid)
            {
                throw new Exception(string.Join(Environment.NewLine, embeddedJsonData.Errors));
            }

            var connectSettingStructureIsValid = connectSettings.ValidateStructure();
            if (!connectSettingStructureIsValid)
            {
                throw new Exception(string.Join(Environment.NewLine, connectSettings.Errors));
            }

            // For example, an embedded MoveToHistoricalLastDays of 30 stays 30 when nothing is
            // configured, while a configured 7 replaces it.
            ConnectMapper.Sinchronize(embeddedJsonData, connectSettings);

            return embeddedJsonData;
        }

        /// <summary>
        /// Reads pathFile as a manifest resource name from the assembly containing TInstance. It
        /// builds a standalone configuration from that one stream, with no files or environment
        /// variables, and binds the sectionKey section onto a new instance.
        /// </summary>
        private static TInstance GetInstanceEmbeddedJsonFile<TInstance>(string pathFile, string sectionKey) where TInstance : class, new()
        {
            var builder = new ConfigurationBuilder();
            var resourceFileProvider = new ResourceFileProvider(typeof(TInstance));
            var stream = resourceFileProvider.GetFileInfo(pathFile).CreateReadStream();
            builder.AddJsonStream(stream);

            var config = builder.Build();

            var result = new TInstance();
            // If the stream has no sectionKey section, the instance keeps its defaults.
            config.Bind(sectionKey, result);

            return result;
        }
        #endregion
    }
}
