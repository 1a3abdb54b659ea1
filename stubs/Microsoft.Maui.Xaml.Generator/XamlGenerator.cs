// Stand-in for the .NET MAUI XAML source generator: for each .xaml (AdditionalFiles) with x:Class it writes the partial class with
// its base type, its x:Name fields and InitializeComponent(), which calls the MAUI stand-in's run-time loader. Written for TalvoDex.Mobile.
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.Text;

namespace Microsoft.Maui.Xaml.Generator
{
    [Generator(LanguageNames.CSharp)]
    public sealed class XamlGenerator : IIncrementalGenerator
    {
        private const string XUri = "http://schemas.microsoft.com/winfx/2009/xaml";
        private const string X2006Uri = "http://schemas.microsoft.com/winfx/2006/xaml";
        private const string MauiUri = "http://schemas.microsoft.com/dotnet/2021/maui";
        private const string FormsUri = "http://xamarin.com/schemas/2014/forms";

        private static readonly DiagnosticDescriptor Unresolved = new("MAUIX001", "XAML type not resolved",
            "{0}: type {1} of '{2}' not found; the field is typed object", "XAML", DiagnosticSeverity.Warning, true);
        private static readonly DiagnosticDescriptor UnresolvedBase = new("MAUIX004", "XAML root type not resolved",
            "{0}: root element {1} of '{2}' not found; the generated part declares no base class", "XAML", DiagnosticSeverity.Warning, true);
        private static readonly DiagnosticDescriptor Duplicate = new("MAUIX002", "Duplicate x:Class",
            "{0}: x:Class {1} is also declared by {2}; this file is ignored", "XAML", DiagnosticSeverity.Warning, true);
        private static readonly DiagnosticDescriptor BadXml = new("MAUIX003", "Invalid XAML",
            "{0}: {1}", "XAML", DiagnosticSeverity.Warning, true);

        private sealed class XamlInfo
        {
            public string Path = "";
            public string? Error;
            public string? ClassName;
            public string RootNs = "";
            public string RootName = "";
            public List<(string Name, string Ns, string Local, bool IsRoot, string Modifier)> Names = new();
        }

        public void Initialize(IncrementalGeneratorInitializationContext context)
        {
            var xamls = context.AdditionalTextsProvider
                .Where(t => t.Path.EndsWith(".xaml", StringComparison.OrdinalIgnoreCase))
                .Select((t, ct) => Parse(t.Path, t.GetText(ct)?.ToString()))
                .Where(x => x.ClassName != null || x.Error != null)
                .Collect();

            context.RegisterSourceOutput(xamls.Combine(context.CompilationProvider), (spc, pair) => Emit(spc, pair.Left, pair.Right));
        }

        private static XamlInfo Parse(string path, string? text)
        {
            var info = new XamlInfo { Path = path };
            if (text == null) return info;
            XDocument doc;
            try { doc = XDocument.Parse(text); }
            catch (XmlException e) { info.Error = e.Message; return info; }
            var root = doc.Root!;
            info.ClassName = root.Attribute(XName.Get("Class", XUri))?.Value ?? root.Attribute(XName.Get("Class", X2006Uri))?.Value;
            info.RootNs = root.Name.NamespaceName;
            info.RootName = root.Name.LocalName;
            foreach (var el in root.DescendantsAndSelf())
            {
                var name = el.Attribute(XName.Get("Name", XUri))?.Value ?? el.Attribute(XName.Get("Name", X2006Uri))?.Value;
                if (name == null) continue;
                if (el.Ancestors().Any(a => a.Name.LocalName is "DataTemplate" or "ControlTemplate")) continue;
                var mod = (el.Attribute(XName.Get("FieldModifier", XUri))?.Value ?? "private").ToLowerInvariant();
                mod = mod switch { "public" => "public", "internal" or "notpublic" or "assembly" => "internal", "protected" or "family" => "protected", _ => "private" };
                info.Names.Add((name, el.Name.NamespaceName, el.Name.LocalName, el == root, mod));
            }
            return info;
        }

        private static void Emit(SourceProductionContext spc, ImmutableArray<XamlInfo> files, Compilation compilation)
        {
            var xmlnsDefs = ReadXmlnsDefinitions(compilation);
            var seen = new Dictionary<string, string>();
            foreach (var f in files.OrderBy(f => f.Path, StringComparer.Ordinal))
            {
                if (f.Error != null) { spc.ReportDiagnostic(Diagnostic.Create(BadXml, Location.None, f.Path, f.Error)); continue; }
                var cls = f.ClassName!;
                if (seen.TryGetValue(cls, out var first)) { spc.ReportDiagnostic(Diagnostic.Create(Duplicate, Location.None, f.Path, cls, first)); continue; }
                seen[cls] = f.Path;
                spc.AddSource(cls + ".xaml.g.cs", SourceText.From(Generate(spc, f, compilation, xmlnsDefs), Encoding.UTF8));
            }
        }

        private static Dictionary<string, List<string>> ReadXmlnsDefinitions(Compilation compilation)
        {
            var map = new Dictionary<string, List<string>>();
            var assemblies = new List<IAssemblySymbol> { compilation.Assembly };
            assemblies.AddRange(compilation.SourceModule.ReferencedAssemblySymbols);
            foreach (var a in assemblies)
                foreach (var attr in a.GetAttributes())
                {
                    if (attr.AttributeClass?.Name != "XmlnsDefinitionAttribute" || attr.ConstructorArguments.Length != 2) continue;
                    if (attr.ConstructorArguments[0].Value is string uri && attr.ConstructorArguments[1].Value is string ns)
                    {
                        if (!map.TryGetValue(uri, out var l)) map[uri] = l = new List<string>();
                        if (!l.Contains(ns)) l.Add(ns);
                    }
                }
            return map;
        }

        private static INamedTypeSymbol? ResolveType(string xmlns, string name, Compilation compilation, Dictionary<string, List<string>> defs)
        {
            if (xmlns.StartsWith("clr-namespace:") || xmlns.StartsWith("using:"))
            {
                var body = xmlns.StartsWith("using:") ? xmlns.Substring(6) : xmlns.Substring(14);
                var ns = body.Split(';')[0].Trim();
                return compilation.GetTypeByMetadataName(ns + "." + name);
            }
            if (xmlns == FormsUri) xmlns = MauiUri;
            if (defs.TryGetValue(xmlns, out var list))
                foreach (var ns in list)
                    if (compilation.GetTypeByMetadataName(ns + "." + name) is { } t) return t;
            return null;
        }

        private static string Generate(SourceProductionContext spc, XamlInfo f, Compilation compilation, Dictionary<string, List<string>> defs)
        {
            var cls = f.ClassName!;
            var dot = cls.LastIndexOf('.');
            var ns = dot > 0 ? cls.Substring(0, dot) : null;
            var simple = dot > 0 ? cls.Substring(dot + 1) : cls;
            var existing = compilation.GetTypeByMetadataName(cls);

            string? baseName = null;
            var baseType = ResolveType(f.RootNs, f.RootName, compilation, defs);
            bool codeBehindHasBase = existing?.BaseType is { } bt && bt.SpecialType != SpecialType.System_Object;
            if (baseType == null && !codeBehindHasBase) spc.ReportDiagnostic(Diagnostic.Create(UnresolvedBase, Location.None, f.Path, f.RootName, cls));
            if (baseType != null && !codeBehindHasBase) baseName = baseType.ToDisplayString(SymbolDisplayFormat.FullyQualifiedFormat);

            var sb = new StringBuilder();
            sb.AppendLine("// <auto-generated>Written by the MAUI stand-in XAML generator (TalvoDex.Mobile) from " + System.IO.Path.GetFileName(f.Path) + "</auto-generated>");
            sb.AppendLine("#nullable disable");
            sb.AppendLine("#pragma warning disable");
            if (ns != null) sb.AppendLine("namespace " + ns).AppendLine("{");
            var modifiers = existing == null ? "public partial class " : "partial class ";
            sb.Append("    ").Append(modifiers).Append(simple);
            if (baseName != null) sb.Append(" : ").Append(baseName);
            sb.AppendLine().AppendLine("    {");
            var declared = new HashSet<string>();
            foreach (var (name, xmlns, local, isRoot, modifier) in f.Names)
            {
                if (!declared.Add(name)) continue;
                if (existing != null && existing.GetMembers(name).Length > 0) continue;
                string typeName;
                if (isRoot)
                    typeName = "global::" + cls;
                else
                {
                    var t = ResolveType(xmlns, local, compilation, defs);
                    if (t == null) { spc.ReportDiagnostic(Diagnostic.Create(Unresolved, Location.None, f.Path, local, name)); typeName = "object"; }
                    else typeName = t.ToDisplayString(SymbolDisplayFormat.FullyQualifiedFormat);
                }
                var id = Microsoft.CodeAnalysis.CSharp.SyntaxFacts.GetKeywordKind(name) != Microsoft.CodeAnalysis.CSharp.SyntaxKind.None ? "@" + name : name;
                sb.Append("        ").Append(modifier).Append(' ').Append(typeName).Append(' ').Append(id).AppendLine(";");
            }
            bool hasInit = existing != null && existing.GetMembers("InitializeComponent").OfType<IMethodSymbol>().Any(m => m.Parameters.Length == 0);
            if (!hasInit)
            {
                sb.AppendLine("        private void InitializeComponent()");
                sb.AppendLine("        {");
                sb.Append("            global::Microsoft.Maui.Controls.Xaml.Extensions.LoadFromXaml(this, typeof(").Append(simple).AppendLine("));");
                sb.AppendLine("        }");
            }
            sb.AppendLine("    }");
            if (ns != null) sb.AppendLine("}");
            return sb.ToString();
        }
    }

}
