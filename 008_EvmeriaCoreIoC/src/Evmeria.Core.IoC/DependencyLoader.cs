/*
 * Finds assemblies and registers their exported types marked with RegisterDependencyAttribute into
 * DependencyLocator. A lazily created singleton exposes the Init overloads. The parameterless one
 * scans the application base path once and loads each matching file by name, falling back to its
 * path. The generic and type-array overloads register the given assemblies directly, without that
 * once-only guard. Each marked type is registered with the attribute's lifespan, and an exception
 * while registering a type is logged before moving on to the next type.
 */
using System.Reflection;
using Evmeria.Core.Configuration;
using Evmeria.Core.IO;
using Evmeria.Core.Shared;
using Evmeria.Core.Logger.Entity;
using Evmeria.Core.Logger.Services;
using Evmeria.Core.Shared.Attributes;

namespace Evmeria.Core.IoC;

public class DependencyLoader
{
    private static readonly Lazy<DependencyLoader> SingletonInstance = new(() => new DependencyLoader());
    private readonly LoggerService? _loggerService;

    /// <summary>
    /// The first pattern matches files starting with "Evmeria" and ending in .DLL. The second is
    /// formatted with the system name, so "Shop" gives "Shop*.*".
    /// </summary>
    private static readonly string[] TypesToRegisterAssemblyPathPattern =
    {
        "Evmeria*.DLL", "{0}*.*"
    };

    /// <summary>
    /// This is set before scanning, so repeated parameterless Init calls return at once; the other
    /// overloads never read it.
    /// </summary>
    private bool _init = false;

    private DependencyLoader()
    {
        _loggerService = new LoggerService();
    }

    public void Init<TAssembly>()
    {
        RegisterAssembly(typeof(TAssembly).Assembly);
    }

    public void Init(Type[] types)
    {
        foreach (var type in types)
        {
            RegisterAssembly(type.Assembly);
        }
    }

    public void Init()
    {
        if (_init)
        {
            return;
        }
        _init = true;

        var assemblyPaths = GetAssemblyPaths();
        foreach (var assemblyPath in assemblyPaths)
        {
            Assembly? assembly;

            try
            {
                // Loading by name goes through normal assembly resolution; if it throws, the file
                // is loaded from its full path instead.
                assembly = AppDomain.CurrentDomain.Load(Path.GetFileNameWithoutExtension(assemblyPath));
            }
            catch
            {
                assembly = Assembly.LoadFrom(assemblyPath);
            }

            RegisterAssembly(assembly);
        }
    }

    private void RegisterAssembly(Assembly assembly)
    {
        var registrations = assembly.GetExportedTypes()
            .Where(type => type.IsDefined(typeof(RegisterDependencyAttribute)))
            .Select((type, index) => new
            {
                DependencyAttribute = type.GetCustomAttribute<RegisterDependencyAttribute>(),
                ImplementationType = type,
                Interfaces = type.GetInterfaces().ToArray()
            });
        foreach (var registration in registrations)
        {
            var dependencyAttribute = registration.DependencyAttribute;
            var lifespan = dependencyAttribute.Lifespan;
            // When the attribute lists no interfaces, the type is registered under every interface
            // it implements.
            var interfaces = dependencyAttribute.Interfaces ?? registration.Interfaces;
            try
            {
                foreach (var @interface in interfaces)
                {
                    // A DefaultPlatformService is skipped for IPlatformService when a different
                    // implementation is already registered, so an earlier custom platform service
                    // is kept. With none registered, or only the default one, it registers
                    // normally.
                    if (@interface.Equals(typeof(IPlatformService)) && registration.ImplementationType.Equals(typeof(DefaultPlatformService)))
                    {
                        var result = DependencyLocator.GetRegistration<IPlatformService>();
                        if (result != null)
                        {
                            if (result.ImplementationType.Equals(typeof(DefaultPlatformService)).Equals(false))
                            {
                                continue;
                            }
                        }
                    }

                    DependencyLocator.Register(@interface, registration.ImplementationType, lifespan);
                }
            }
            catch (Exception exception)
            {
                _loggerService?.Error(exception, new LogExtendedProperties { LoggerName = nameof(DependencyLoader) });
            }
        }
    }

    private IEnumerable<string> GetAssemblyPaths()
    {
        var dependencyContainerPath = ConfigurationManager.ApplicationBasePath;
        var defaultPattern = TypesToRegisterAssemblyPathPattern[0];
        var applicationPattern = string.Format(TypesToRegisterAssemblyPathPattern[1], ConfigurationManager.AppSettings.SystemName);
        // Union drops paths matched by both patterns, and the .dll/.exe filter applies only to the
        // application-pattern results.
        return Directory.GetFiles(dependencyContainerPath, defaultPattern, FileService.SearchCaseInsensitive)
        .Union(Directory.GetFiles(dependencyContainerPath, applicationPattern, FileService.SearchCaseInsensitive)
            .Where(file => file.EndsWith(".dll") || file.EndsWith(".exe")));
        
    }

    public static DependencyLoader Instance => SingletonInstance.Value;
}
