// Stand-in for .NET MAUI XAML support (Microsoft.Maui.Controls.Xaml): the run-time XAML loader that InitializeComponent() calls.
// It reads the .xaml embedded in the class's assembly and builds the object tree by reflection. No drawing or layout; written for TalvoDex.Mobile.
using System.Collections;
using System.Diagnostics;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using Microsoft.Maui.Controls.Internals;

namespace Microsoft.Maui.Controls.Xaml
{
    public static class Extensions
    {
        /// <summary>Loads the XAML whose x:Class is <paramref name="callingType"/> into <paramref name="view"/>.</summary>
        public static TXaml LoadFromXaml<TXaml>(this TXaml view, Type callingType) where TXaml : notnull
        {
            XamlLoader.Load(view, callingType);
            return view;
        }

        /// <summary>Loads XAML text into <paramref name="view"/> (its root element describes the view itself).</summary>
        public static TXaml LoadFromXaml<TXaml>(this TXaml view, string xaml) where TXaml : notnull
        {
            XamlLoader.LoadText(view, xaml, view.GetType().Assembly, "inline.xaml");
            return view;
        }
    }

    /// <summary>The run-time loader. Problems in a file (unknown types, attributes, missing resources or handlers) are skipped
    /// and reported through <see cref="TraceMessage"/> and <see cref="Errors"/> instead of failing the page.</summary>
    public static class XamlLoader
    {
        public const string MauiUri = "http://schemas.microsoft.com/dotnet/2021/maui";
        public const string FormsUri = "http://xamarin.com/schemas/2014/forms";
        public const string XUri = "http://schemas.microsoft.com/winfx/2009/xaml";
        public const string X2006Uri = "http://schemas.microsoft.com/winfx/2006/xaml";
        public const string McUri = "http://schemas.openxmlformats.org/markup-compatibility/2006";
        /// <summary>Prefix of the LogicalName that Maui.targets gives each .xaml resource.</summary>
        public const string ResourcePrefix = "XAML/";

        /// <summary>Every skipped item and error, as "file: message".</summary>
        public static List<string> Errors { get; } = new();
        public static event Action<string>? TraceMessage;
        private static readonly bool _traceToStderr = Environment.GetEnvironmentVariable("TALVODEX_XAML_TRACE") == "1";

        internal static void Trace(string message)
        {
            Debug.WriteLine("[xaml] " + message);
            if (_traceToStderr) Console.Error.WriteLine("[xaml] " + message);
            TraceMessage?.Invoke(message);
        }

        internal static void Problem(string file, string message)
        {
            lock (Errors) Errors.Add($"{file}: {message}");
            Trace($"{file}: {message}");
        }

        internal sealed record XamlResource(Assembly Assembly, string ResourceName, string Path, string? ClassName);

        private static readonly Dictionary<Assembly, List<XamlResource>> _index = new();

        /// <summary>
        /// Unlike MAUI, which links a type to its .xaml through the assembly's XamlResourceId
        /// attributes, this stub reads x:Class from the root of each embedded .xaml resource and
        /// caches the list per assembly. A file that is not well-formed stays in the list with no
        /// class, and when two files share an x:Class only the first is kept.
        /// </summary>
        internal static IReadOnlyList<XamlResource> Index(Assembly assembly)
        {
            lock (_index)
            {
                if (_index.TryGetValue(assembly, out var list)) return list;
                list = new List<XamlResource>();
                foreach (var name in assembly.GetManifestResourceNames())
                {
                    if (!name.EndsWith(".xaml", StringComparison.OrdinalIgnoreCase)) continue;
                    string? cls = null;
                    try
                    {
                        using var s = assembly.GetManifestResourceStream(name)!;
                        using var r = XmlReader.Create(s);
                        if (r.MoveToContent() == XmlNodeType.Element) cls = r.GetAttribute("Class", XUri) ?? r.GetAttribute("Class", X2006Uri);
                    }
                    catch (XmlException e) { Problem(name, "not well-formed: " + e.Message); }
                    var path = (name.StartsWith(ResourcePrefix) ? name[ResourcePrefix.Length..] : name).Replace('\\', '/');
                    if (cls != null && list.Any(x => x.ClassName == cls)) { Problem(name, $"x:Class {cls} is also in another file; the first one is used"); continue; }
                    list.Add(new XamlResource(assembly, name, path, cls));
                }
                _index[assembly] = list;
                return list;
            }
        }

        internal static XamlResource? FindByClass(Type type)
        {
            var r = Index(type.Assembly).FirstOrDefault(x => x.ClassName == type.FullName);
            if (r != null) return r;
            foreach (var a in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic))
                if ((r = Index(a).FirstOrDefault(x => x.ClassName == type.FullName)) != null) return r;
            return null;
        }

        internal static XamlResource? FindByPath(Assembly assembly, string path)
        {
            path = path.Replace('\\', '/').TrimStart('/');
            var r = Index(assembly).FirstOrDefault(x => string.Equals(x.Path, path, StringComparison.OrdinalIgnoreCase));
            if (r != null) return r;
            var file = "/" + path;
            foreach (var a in new[] { assembly }.Concat(AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic)))
                if ((r = Index(a).FirstOrDefault(x => ("/" + x.Path).EndsWith(file, StringComparison.OrdinalIgnoreCase))) != null) return r;
            return null;
        }

        private static string ReadText(XamlResource res)
        {
            using var s = res.Assembly.GetManifestResourceStream(res.ResourceName)!;
            using var reader = new StreamReader(s);
            return reader.ReadToEnd();
        }

        /// <summary>
        /// The file is looked up by x:Class, first in the calling type's assembly and then in every
        /// loaded non-dynamic assembly. A type that no indexed file names throws, but problems
        /// inside the file are only recorded in Errors.
        /// </summary>
        public static void Load(object view, Type callingType)
        {
            var res = FindByClass(callingType) ?? throw new XamlParseException($"No embedded XAML has x:Class=\"{callingType.FullName}\" (is the .xaml an EmbeddedResource through Maui.targets?)");
            var ctx = new XamlContext(res, view);
            ctx.LoadRoot(XDocument.Parse(ReadText(res), LoadOptions.SetLineInfo).Root!);
        }

        internal static void LoadText(object view, string xaml, Assembly assembly, string path)
        {
            var ctx = new XamlContext(new XamlResource(assembly, path, path, null), view);
            ctx.LoadRoot(XDocument.Parse(xaml, LoadOptions.SetLineInfo).Root!);
        }

        /// <summary>Loads a ResourceDictionary file (one with no x:Class) into <paramref name="target"/>.</summary>
        internal static void LoadResourceDictionaryInto(ResourceDictionary target, XamlResource res)
        {
            var ctx = new XamlContext(res, target);
            ctx.LoadRoot(XDocument.Parse(ReadText(res), LoadOptions.SetLineInfo).Root!);
        }

        // ---- type resolution shared by all files ----

        private static readonly Dictionary<string, List<(string ClrNamespace, string? AssemblyName)>> _xmlnsDefs = new();
        private static readonly HashSet<Assembly> _scanned = new();
        private static bool _baseFolderScanned;
        private static readonly Dictionary<(string, string), Type?> _typeCache = new();

        private static void EnsureScanned(Assembly hint)
        {
            lock (_xmlnsDefs)
            {
                var todo = new Queue<Assembly>(AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic));
                todo.Enqueue(hint);
                todo.Enqueue(typeof(XamlLoader).Assembly);
                if (!_baseFolderScanned)
                {
                    // Assemblies used only from XAML (Telerik's, for one) are not referenced in metadata: take them from the app's folder.
                    _baseFolderScanned = true;
                    foreach (var name in Directory.EnumerateFiles(AppContext.BaseDirectory, "*.dll").Select(Path.GetFileNameWithoutExtension))
                        if (name != null && !name.StartsWith("System") && !name.StartsWith("Microsoft.") && LoadAssembly(name) is { } a) todo.Enqueue(a);
                }
                while (todo.Count > 0)
                {
                    var a = todo.Dequeue();
                    if (!_scanned.Add(a)) continue;
                    foreach (var d in a.GetCustomAttributes<XmlnsDefinitionAttribute>())
                    {
                        if (!_xmlnsDefs.TryGetValue(d.XmlNamespace, out var l)) _xmlnsDefs[d.XmlNamespace] = l = new();
                        l.Add((d.Target, d.AssemblyName ?? a.GetName().Name));
                    }
                    if (a == hint || a.GetName().Name?.StartsWith("System") == false && a.GetName().Name?.StartsWith("Microsoft.Extensions") == false)
                        foreach (var rn in a.GetReferencedAssemblies())
                        {
                            if (rn.Name == null || rn.Name.StartsWith("System") || rn.Name == "netstandard" || rn.Name == "mscorlib") continue;
                            try { todo.Enqueue(Assembly.Load(rn)); } catch (Exception e) when (e is FileNotFoundException or FileLoadException or BadImageFormatException) { }
                        }
                }
            }
        }

        private static Assembly? LoadAssembly(string name)
        {
            var loaded = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == name);
            if (loaded != null) return loaded;
            try { return Assembly.Load(new AssemblyName(name)); }
            catch (Exception e) when (e is FileNotFoundException or FileLoadException or BadImageFormatException) { return null; }
        }

        /// <summary>Finds the CLR type of a XAML element name in a XAML namespace.</summary>
        internal static Type? ResolveType(string xmlns, string name, Assembly fileAssembly)
        {
            var key = (xmlns + "|" + fileAssembly.FullName, name);
            lock (_typeCache) if (_typeCache.TryGetValue(key, out var cached)) return cached;
            Type? t = null;
            if (xmlns.StartsWith("clr-namespace:") || xmlns.StartsWith("using:"))
            {
                var body = xmlns.StartsWith("using:") ? xmlns[6..] : xmlns[14..];
                var parts = body.Split(';');
                var ns = parts[0].Trim();
                var asmName = parts.Skip(1).Select(p => p.Trim()).FirstOrDefault(p => p.StartsWith("assembly="))?[9..];
                var candidates = new List<Assembly>();
                if (asmName != null && LoadAssembly(asmName) is { } named) candidates.Add(named);
                candidates.Add(fileAssembly);
                candidates.AddRange(AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic));
                foreach (var a in candidates)
                    if ((t = a.GetType(ns + "." + name, false)) != null) break;
            }
            else
            {
                EnsureScanned(fileAssembly);
                var uri = xmlns == FormsUri ? MauiUri : xmlns;
                List<(string, string?)> defs;
                lock (_xmlnsDefs) defs = _xmlnsDefs.TryGetValue(uri, out var l) ? l.ToList() : new();
                foreach (var (ns, asmName) in defs)
                {
                    var a = asmName != null ? LoadAssembly(asmName) : null;
                    if (a != null && (t = a.GetType(ns + "." + name, false)) != null) break;
                }
            }
            lock (_typeCache) _typeCache[key] = t;
            return t;
        }
    }

    /// <summary>Services given to markup extensions' ProvideValue.</summary>
    public class XamlServiceProvider : IServiceProvider, IProvideValueTarget, IRootObjectProvider
    {
        public XamlServiceProvider() { }
        internal XamlServiceProvider(object? target, object? property, object? root) { TargetObject = target; TargetProperty = property; RootObject = root; }
        public object? TargetObject { get; }
        public object? TargetProperty { get; }
        public object? RootObject { get; }
        internal IXamlTypeResolver? TypeResolver { get; init; }
        /// <summary>
        /// Only IProvideValueTarget, IRootObjectProvider and IXamlTypeResolver are answered here,
        /// and any other service gives null. MAUI's provider also offers others, such as line info
        /// and name scope providers.
        /// </summary>
        public object? GetService(Type serviceType)
        {
            if (serviceType == typeof(IProvideValueTarget) || serviceType == typeof(IRootObjectProvider)) return this;
            if (serviceType == typeof(IXamlTypeResolver)) return TypeResolver;
            return null;
        }
    }
}
