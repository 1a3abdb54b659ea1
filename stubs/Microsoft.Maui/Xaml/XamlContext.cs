// Stand-in for .NET MAUI XAML support (Microsoft.Maui.Controls.Xaml): builds one XAML file's object tree (elements, attributes,
// property elements, collections, resources, templates, markup extensions and events). No drawing or layout; written for TalvoDex.Mobile.
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using Microsoft.Maui.Controls.Internals;

namespace Microsoft.Maui.Controls.Xaml
{
    internal sealed class XamlContext : IXamlTypeResolver
    {
        private const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        private static readonly object Skip = new();

        private readonly XamlLoader.XamlResource _file;
        private readonly object _root;
        private XElement? _rootElement;
        private HashSet<string> _ignorable = new();

        /// <summary>One build pass: the name scope in use and the work left for when all names exist.</summary>
        private sealed class Pass
        {
            public Pass(INameScope scope, bool isRoot) { Scope = scope; IsRoot = isRoot; }
            public INameScope Scope { get; }
            public bool IsRoot { get; }
            public List<Action> Deferred { get; } = new();
        }

        private sealed class NotYetException : Exception { public NotYetException(string name) : base(name) { } }

        public XamlContext(XamlLoader.XamlResource file, object root) { _file = file; _root = root; }

        /// <summary>
        /// Unlike .NET MAUI, which throws XamlParseException for an unknown type, a missing static
        /// resource or a value it cannot convert, this stub passes each such problem, with its line
        /// and column when known, to XamlLoader.Problem and keeps building, skipping the part that
        /// failed.
        /// </summary>
        private void Problem(XObject? at, string message)
        {
            var line = at is IXmlLineInfo li && li.HasLineInfo() ? $"({li.LineNumber},{li.LinePosition})" : "";
            XamlLoader.Problem(_file.Path + line, message);
        }

        /// <summary>Ancestor chains of the loads in progress on this thread (outer files), so that a dictionary loaded
        /// while App.xaml is being read can use resources merged before it.</summary>
        [ThreadStatic] private static List<List<object>>? _ambient;

        public void LoadRoot(XElement el)
        {
            _rootElement = el;
            (_ambient ??= new()).Add(_rootAncestors);
            try { LoadRootCore(el); }
            finally { _ambient.RemoveAt(_ambient.Count - 1); }
        }

        private readonly List<object> _rootAncestors = new();

        private void LoadRootCore(XElement el)
        {
            var ign = el.Attribute(XName.Get("Ignorable", XamlLoader.McUri))?.Value;
            if (ign != null)
                foreach (var prefix in ign.Split(' ', StringSplitOptions.RemoveEmptyEntries))
                    if (el.GetNamespaceOfPrefix(prefix) is { } ns) _ignorable.Add(ns.NamespaceName);
            INameScope scope = _root is BindableObject b ? (NameScope.GetNameScope(b) ?? new NameScope()) : new NameScope();
            if (_root is BindableObject rb) NameScope.SetNameScope(rb, scope);
            var pass = new Pass(scope, true);
            Apply(_root, el, _rootAncestors, pass);
            RunDeferred(pass);
        }

        private void RunDeferred(Pass pass)
        {
            foreach (var a in pass.Deferred.ToList())
            {
                try { a(); }
                catch (NotYetException e) { Problem(null, $"x:Reference {e.Message}: no element has this x:Name"); }
                catch (Exception e) { Problem(null, "deferred: " + Unwrap(e).Message); }
            }
        }

        private static Exception Unwrap(Exception e) => e is TargetInvocationException { InnerException: { } i } ? Unwrap(i) : e;

        private bool IsX(XNamespace ns) => ns.NamespaceName == XamlLoader.XUri || ns.NamespaceName == XamlLoader.X2006Uri;

        private bool IsIgnorable(XNamespace ns) => _ignorable.Contains(ns.NamespaceName) || ns.NamespaceName == XamlLoader.McUri
            || ns.NamespaceName.StartsWith("http://xamarin.com/schemas/2014/forms/design") || ns.NamespaceName.StartsWith("http://schemas.microsoft.com/expression/blend");

        // ---------- elements ----------

        /// <summary>Sets x:Name, attributes and children of an object made for (or given to) an element.</summary>
        private void Apply(object obj, XElement el, List<object> ancestors, Pass pass)
        {
            var name = el.Attribute(XName.Get("Name", XamlLoader.XUri))?.Value ?? el.Attribute(XName.Get("Name", XamlLoader.X2006Uri))?.Value;
            if (name != null) RegisterName(name, obj, pass);

            var attrs = el.Attributes().Where(a => !a.IsNamespaceDeclaration).ToList();
            attrs.Sort((a, b) => Rank(a).CompareTo(Rank(b)));
            foreach (var a in attrs) SetAttributeSafe(obj, a, ancestors, pass);

            ancestors.Add(obj);
            try
            {
                foreach (var node in el.Nodes())
                {
                    if (node is XElement child)
                    {
                        if (IsX(child.Name.Namespace) && child.Name.LocalName is "Arguments" or "TypeArguments") continue;
                        if (IsIgnorable(child.Name.Namespace)) continue;
                        try
                        {
                            if (child.Name.LocalName.Contains('.')) ApplyPropertyElement(obj, child, ancestors, pass);
                            else
                            {
                                var co = Create(child, ancestors, pass);
                                if (co != null) AddContent(obj, co, child, KeyOf(child, ancestors, pass));
                            }
                        }
                        catch (Exception e) { Problem(child, $"<{child.Name.LocalName}>: {Unwrap(e).Message}"); }
                    }
                    else if (node is XText text && !string.IsNullOrWhiteSpace(text.Value) && obj is not ResourceDictionary)
                    {
                        var cp = ContentPropertyName(obj.GetType());
                        if (cp != null) SetMemberSafe(obj, cp, text.Value.Trim(), el, ancestors, pass);
                    }
                }
            }
            finally { ancestors.RemoveAt(ancestors.Count - 1); }
        }

        private static int Rank(XAttribute a) => a.Name.LocalName switch
        {
            "Name" => 0, "TargetType" => 1, "Property" => 2, "Class" => 3, "Source" => 4, _ => 10
        };

        private void RegisterName(string name, object obj, Pass pass)
        {
            try { pass.Scope.RegisterName(name, obj); } catch (ArgumentException) { }
            if (obj is Element e && e.StyleId == null) e.StyleId = name;
            if (!pass.IsRoot) return;
            for (var t = _root.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(name, AnyInstance | BindingFlags.DeclaredOnly);
                if (f == null) continue;
                if (f.FieldType.IsInstanceOfType(obj)) f.SetValue(_root, obj);
                else Problem(null, $"x:Name {name}: field is {f.FieldType.Name}, element is {obj.GetType().Name}");
                return;
            }
        }

        private string? KeyOf(XElement el, List<object> ancestors, Pass pass)
            => el.Attribute(XName.Get("Key", XamlLoader.XUri))?.Value ?? el.Attribute(XName.Get("Key", XamlLoader.X2006Uri))?.Value;

        private Type? TypeOf(XElement el) => XamlLoader.ResolveType(el.Name.NamespaceName, el.Name.LocalName, _file.Assembly);

        /// <summary>Makes the object for an element (or null when it is skipped).</summary>
        private object? Create(XElement el, List<object> ancestors, Pass pass)
        {
            var ns = el.Name.Namespace;
            var local = el.Name.LocalName;
            if (IsX(ns)) return CreateXIntrinsic(el, ancestors, pass);

            var type = TypeOf(el);
            // .NET MAUI throws XamlParseException when an element's type is not found in its
            // xmlns; this stub reports it and drops the element and all its children.
            if (type == null) { Problem(el, $"unknown element <{el.Name.LocalName}> ({ns.NamespaceName}); skipped"); return null; }

            if (typeof(ElementTemplate).IsAssignableFrom(type) && !type.IsAbstract && el.Elements().Any(c => !c.Name.LocalName.Contains('.')))
                return CreateTemplate(type, el, ancestors, pass);

            if (type == typeof(ResourceDictionary) && el.Attribute("Source") is { } src)
                return LoadDictionarySource(src.Value, el);

            var text = el.Nodes().OfType<XText>().Select(t => t.Value).FirstOrDefault(v => !string.IsNullOrWhiteSpace(v));
            if (text != null && !el.HasElements && (type.IsValueType || type == typeof(Microsoft.Maui.Graphics.Color) || type == typeof(string) || ContentPropertyName(type) == null))
            {
                if (ValueConverter.TryConvert(text.Trim(), type, out var v)) return v;
                Problem(el, $"cannot convert \"{text.Trim()}\" to {type.Name}");
                return null;
            }

            object? obj;
            try { obj = Instantiate(type, el, ancestors, pass); }
            catch (Exception e)
            {
                // A constructor that throws is reported here and the element is dropped (null is
                // returned), where .NET MAUI lets the failure end the load.
                Problem(el, $"cannot create {type.FullName}: {Unwrap(e).GetType().Name}: {Unwrap(e).Message}");
                return null;
            }
            if (obj == null) return null;
            Apply(obj, el, ancestors, pass);
            return obj;
        }

        private object? Instantiate(Type type, XElement el, List<object> ancestors, Pass pass)
        {
            var argsEl = el.Elements().FirstOrDefault(c => IsX(c.Name.Namespace) && c.Name.LocalName == "Arguments");
            if (argsEl != null)
            {
                var args = argsEl.Elements().Select(a => Create(a, ancestors, pass)).ToArray();
                foreach (var c in type.GetConstructors())
                {
                    var ps = c.GetParameters();
                    if (ps.Length == args.Length && ps.Zip(args).All(z => z.Second == null || z.First.ParameterType.IsInstanceOfType(z.Second)))
                        return c.Invoke(args);
                }
                throw new XamlParseException($"no constructor of {type.Name} takes these x:Arguments");
            }
            if (type.IsValueType || type.GetConstructor(Type.EmptyTypes) != null) return Activator.CreateInstance(type);
            // No default constructor: match parameters by attribute names (e.g. DataTrigger(Type targetType)).
            foreach (var c in type.GetConstructors().OrderByDescending(c => c.GetParameters().Length))
            {
                var ps = c.GetParameters();
                var values = new object?[ps.Length];
                bool ok = true;
                for (int i = 0; i < ps.Length && ok; i++)
                {
                    var at = el.Attributes().FirstOrDefault(a => string.Equals(a.Name.LocalName, ps[i].Name, StringComparison.OrdinalIgnoreCase));
                    if (at == null) { ok = false; break; }
                    if (ps[i].ParameterType == typeof(Type))
                    {
                        values[i] = at.Value.StartsWith('{') ? EvalMarkup(at.Value, el, null, null, ancestors, pass) as Type : ResolveTypeName(at.Value, el);
                        if (values[i] == null) { Problem(at, $"type {at.Value} not found; {type.Name} uses BindableObject"); values[i] = typeof(BindableObject); }
                    }
                    else values[i] = ConvertString(at.Value, ps[i].ParameterType, null, el);
                    ok = values[i] != null;
                }
                if (ok) return c.Invoke(values);
            }
            throw new XamlParseException($"{type.Name} has no usable constructor");
        }

        private object? CreateXIntrinsic(XElement el, List<object> ancestors, Pass pass)
        {
            var text = el.Value.Trim();
            switch (el.Name.LocalName)
            {
                case "String": return el.Value;
                case "Double": return double.Parse(text, CultureInfo.InvariantCulture);
                case "Single": return float.Parse(text, CultureInfo.InvariantCulture);
                case "Int32": return int.Parse(text, CultureInfo.InvariantCulture);
                case "Int64": return long.Parse(text, CultureInfo.InvariantCulture);
                case "Boolean": return bool.Parse(text);
                case "Char": return text.Length > 0 ? text[0] : '\0';
                case "Decimal": return decimal.Parse(text, CultureInfo.InvariantCulture);
                case "TimeSpan": return TimeSpan.Parse(text, CultureInfo.InvariantCulture);
                case "Uri": return new Uri(text, UriKind.RelativeOrAbsolute);
                case "Null": return null;
                case "Type": return ResolveTypeName(el.Attribute("TypeName")?.Value ?? text, el);
                case "Static": return ResolveStatic(el.Attribute("Member")?.Value ?? text, el);
                case "Array":
                    {
                        var tn = el.Attribute("Type")?.Value;
                        var et = tn == null ? typeof(object) : (tn.StartsWith('{') ? EvalMarkup(tn, el, null, null, ancestors, pass) as Type : ResolveTypeName(tn, el)) ?? typeof(object);
                        var items = el.Elements().Select(c => Create(c, ancestors, pass)).ToList();
                        var arr = Array.CreateInstance(et, items.Count);
                        for (int i = 0; i < items.Count; i++) arr.SetValue(items[i], i);
                        return arr;
                    }
            }
            Problem(el, $"unknown x:{el.Name.LocalName}; skipped");
            return null;
        }

        private object CreateTemplate(Type type, XElement el, List<object> ancestors, Pass pass)
        {
            var template = (ElementTemplate)Activator.CreateInstance(type)!;
            var contentEl = el.Elements().First(c => !c.Name.LocalName.Contains('.'));
            var snapshot = ancestors.ToList();
            template.LoaderFactory = () =>
            {
                var scope = new NameScope();
                var p = new Pass(scope, false);
                var content = Create(contentEl, snapshot.ToList(), p);
                if (content is BindableObject b && NameScope.GetNameScope(b) == null) NameScope.SetNameScope(b, scope);
                RunDeferred(p);
                return content!;
            };
            foreach (var a in el.Attributes().Where(a => !a.IsNamespaceDeclaration)) SetAttributeSafe(template, a, ancestors, pass);
            return template;
        }

        private object? LoadDictionarySource(string source, XElement at)
        {
            var src = source;
            Assembly asm = _file.Assembly;
            var semi = src.IndexOf(";assembly=", StringComparison.Ordinal);
            if (semi >= 0) { asm = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == src[(semi + 10)..]) ?? asm; src = src[..semi]; }
            string path;
            if (src.StartsWith('/')) path = src.TrimStart('/');
            else
            {
                var dir = _file.Path.Contains('/') ? _file.Path[.._file.Path.LastIndexOf('/')] : "";
                var parts = new List<string>(dir.Split('/', StringSplitOptions.RemoveEmptyEntries));
                foreach (var seg in src.Split('/'))
                {
                    if (seg == "..") { if (parts.Count > 0) parts.RemoveAt(parts.Count - 1); }
                    else if (seg != ".") parts.Add(seg);
                }
                path = string.Join('/', parts);
            }
            var res = XamlLoader.FindByPath(asm, path) ?? XamlLoader.FindByPath(asm, src);
            if (res == null) { Problem(at, $"ResourceDictionary Source \"{source}\" not found; skipped"); return null; }
            if (res.ClassName != null)
            {
                var t = res.Assembly.GetType(res.ClassName);
                if (t != null) return Activator.CreateInstance(t);
            }
            var rd = new ResourceDictionary { Source = new Uri(source, UriKind.RelativeOrAbsolute) };
            XamlLoader.LoadResourceDictionaryInto(rd, res);
            return rd;
        }

        // ---------- content and collections ----------

        private static string? ContentPropertyName(Type t) => t.GetCustomAttribute<ContentPropertyAttribute>(true)?.Name;

        private void AddContent(object parent, object child, XElement childEl, string? key)
        {
            if (parent is ResourceDictionary rd) { AddResource(rd, key, child, childEl); return; }
            var cp = ContentPropertyName(parent.GetType());
            if (cp != null)
            {
                var pi = FindProperty(parent.GetType(), cp);
                if (pi != null)
                {
                    var cur = pi.CanRead ? pi.GetValue(parent) : null;
                    if (cur != null && IsCollection(cur) && !pi.PropertyType.IsInstanceOfType(child)) { AddToCollection(cur, child, key, childEl); return; }
                    if (cur != null && IsCollection(cur) && child is not string && !(pi.CanWrite && pi.SetMethod!.IsPublic)) { AddToCollection(cur, child, key, childEl); return; }
                }
                SetMember(parent, cp, child, childEl, null, null);
                return;
            }
            if (IsCollection(parent)) { AddToCollection(parent, child, key, childEl); return; }
            Problem(childEl, $"{parent.GetType().Name} takes no content; <{childEl.Name.LocalName}> skipped");
        }

        private static bool IsCollection(object o) => o is IList || o is IDictionary || o is ResourceDictionary
            || o.GetType().GetInterfaces().Any(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(ICollection<>));

        private void AddToCollection(object collection, object child, string? key, XElement at)
        {
            if (collection is ResourceDictionary rd) { AddResource(rd, key, child, at); return; }
            if (collection is IList list && !list.IsFixedSize) { list.Add(child); return; }
            var add = collection.GetType().GetMethods().FirstOrDefault(m => m.Name == "Add" && m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType.IsInstanceOfType(child));
            if (add != null) { add.Invoke(collection, new[] { child }); return; }
            if (collection is IDictionary d && key != null) { d[key] = child; return; }
            Problem(at, $"cannot add {child.GetType().Name} to {collection.GetType().Name}");
        }

        private void AddResource(ResourceDictionary rd, string? key, object child, XElement at)
        {
            if (key != null) rd.Add(key, child);
            else if (child is Style s) rd.Add(s);
            else if (child is ResourceDictionary m) rd.MergedDictionaries.Add(m);
            else Problem(at, $"resource {child.GetType().Name} has no x:Key; skipped");
        }

        private void ApplyPropertyElement(object obj, XElement pe, List<object> ancestors, Pass pass)
        {
            var local = pe.Name.LocalName;
            var dot = local.LastIndexOf('.');
            var ownerName = local[..dot];
            var prop = local[(dot + 1)..];
            var ownerType = XamlLoader.ResolveType(pe.Name.NamespaceName, ownerName, _file.Assembly);
            var objType = obj.GetType();

            bool attached = ownerType != null && !ownerType.IsAssignableFrom(objType);
            var text = pe.HasElements ? null : pe.Value.Trim();
            var childEls = pe.Elements().Where(c => !IsIgnorable(c.Name.Namespace)).ToList();

            if (!attached)
            {
                var pi = FindProperty(objType, prop);
                var pbp = obj is BindableObject ? BindableProperty.Registry.Find(objType, prop) : null;
                if (pi == null && pbp == null) { Problem(pe, $"{objType.Name} has no property {prop}; skipped"); return; }
                if (childEls.Count == 0) { if (!string.IsNullOrEmpty(text)) SetMemberSafe(obj, prop, text, pe, ancestors, pass); return; }
                var type = pi?.PropertyType ?? pbp!.ReturnType;
                bool writable = pi != null ? pi.CanWrite && pi.SetMethod!.IsPublic : pbp != null;
                ancestors.Add(obj);
                try
                {
                    foreach (var ce in childEls)
                    {
                        try
                        {
                            var co = Create(ce, ancestors, pass);
                            if (co == null) continue;
                            var cur = pi != null && pi.CanRead ? pi.GetValue(obj) : pbp != null ? ((BindableObject)obj).GetValue(pbp) : null;
                            bool assignable = type.IsInstanceOfType(co);
                            // One object that fits the property is set (e.g. a ResourceDictionary, a template); otherwise items go into the collection.
                            if (assignable && writable && childEls.Count == 1 && !(cur is IList && cur is not ResourceDictionary && !writable))
                                SetMember(obj, prop, co, pe, ancestors, pass);
                            else if (cur != null && IsCollection(cur)) AddToCollection(cur, co, KeyOf(ce, ancestors, pass), ce);
                            else if (assignable && writable) SetMember(obj, prop, co, pe, ancestors, pass);
                            else Problem(ce, $"{objType.Name}.{prop}: cannot take {co.GetType().Name}");
                        }
                        catch (Exception e) { Problem(ce, $"<{ce.Name.LocalName}>: {Unwrap(e).Message}"); }
                    }
                }
                finally { ancestors.RemoveAt(ancestors.Count - 1); }
                return;
            }

            var children = new List<(object? Obj, XElement El)>();
            ancestors.Add(obj);
            try
            {
                foreach (var c in childEls)
                {
                    try { children.Add((Create(c, ancestors, pass), c)); }
                    catch (Exception e) { Problem(c, $"<{c.Name.LocalName}>: {Unwrap(e).Message}"); }
                }
            }
            finally { ancestors.RemoveAt(ancestors.Count - 1); }

            var bp = ownerType != null ? BindableProperty.Registry.Find(ownerType, prop) : null;
            if (bp == null || obj is not BindableObject bo) { Problem(pe, $"attached property {local} not found; skipped"); return; }
            if (children.Count == 1 && children[0].Obj != null) SetBindable(bo, bp, children[0].Obj);
            else if (children.Count == 0 && !string.IsNullOrEmpty(text)) SetBindable(bo, bp, ConvertString(text, bp.ReturnType, null, pe));
            else if (bo.GetValue(bp) is { } coll && IsCollection(coll))
                foreach (var (co, ce) in children) { if (co != null) AddToCollection(coll, co, KeyOf(ce, ancestors, pass), ce); }
        }

        // ---------- attributes ----------

        private void SetAttributeSafe(object obj, XAttribute a, List<object> ancestors, Pass pass)
        {
            try { SetAttribute(obj, a, ancestors, pass); }
            catch (NotYetException)
            {
                var snapshot = ancestors.ToList();
                pass.Deferred.Add(() => SetAttribute(obj, a, snapshot, pass));
            }
            catch (Exception e) { Problem(a, $"{obj.GetType().Name}.{a.Name.LocalName}=\"{a.Value}\": {Unwrap(e).GetType().Name}: {Unwrap(e).Message}"); }
        }

        private void SetAttribute(object obj, XAttribute a, List<object> ancestors, Pass pass)
        {
            var ns = a.Name.Namespace;
            var local = a.Name.LocalName;
            if (IsX(ns) || IsIgnorable(ns)) return;
            var el = a.Parent!;

            if (obj is Setter setter && ns == XNamespace.None)
            {
                if (local == "Property") { SetSetterProperty(setter, a.Value, el, ancestors); return; }
                if (local == "Value")
                {
                    var v = a.Value.StartsWith('{') && !a.Value.StartsWith("{}") ? EvalMarkup(a.Value, el, setter, "Value", ancestors, pass) : a.Value;
                    if (v == Skip) return;
                    if (v is string sv && setter.Property != null)
                        v = ConvertString(sv, setter.Property.ReturnType, FindProperty(setter.Property.DeclaringType, setter.Property.PropertyName), el);
                    setter.Value = v;
                    return;
                }
            }

            if (local.Contains('.'))
            {
                var dot = local.LastIndexOf('.');
                var xmlns = ns == XNamespace.None ? el.GetDefaultNamespace().NamespaceName : ns.NamespaceName;
                var owner = XamlLoader.ResolveType(xmlns, local[..dot], _file.Assembly);
                var bp = owner == null ? null : BindableProperty.Registry.Find(owner, local[(dot + 1)..]);
                if (bp == null || obj is not BindableObject bo) { Problem(a, $"attached property {local} not found; skipped"); return; }
                var v = a.Value.StartsWith('{') && !a.Value.StartsWith("{}") ? EvalMarkup(a.Value, el, obj, bp, ancestors, pass) : ConvertString(a.Value, bp.ReturnType, null, el);
                if (v == Skip) return;
                SetBindable(bo, bp, v);
                return;
            }

            if (ns != XNamespace.None) { Problem(a, $"attribute {a.Name} skipped"); return; }

            var ev = obj.GetType().GetEvent(local);
            if (ev != null) { WireEvent(obj, ev, a.Value.Trim(), a); return; }

            if (obj is ResourceDictionary && local == "Source")
            {
                if (obj.GetType() != typeof(ResourceDictionary) && LoadDictionarySource(a.Value, el) is ResourceDictionary loaded)
                    ((ResourceDictionary)obj).MergedDictionaries.Add(loaded);
                return;
            }

            SetMemberSafe(obj, local, a.Value, el, ancestors, pass, rethrowNotYet: true);
        }

        private void SetSetterProperty(Setter setter, string name, XElement el, List<object> ancestors)
        {
            if (name.Contains('.'))
            {
                var dot = name.LastIndexOf('.');
                var (xmlns, tn) = SplitPrefixed(name[..dot], el);
                var owner = XamlLoader.ResolveType(xmlns, tn, _file.Assembly);
                setter.Property = owner == null ? null : BindableProperty.Registry.Find(owner, name[(dot + 1)..]);
                if (setter.Property == null) setter.PropertyName = name[(dot + 1)..];
                return;
            }
            Type? target = null;
            for (int i = ancestors.Count - 1; i >= 0 && target == null; i--)
                target = ancestors[i] switch { Style s => s.TargetType, TriggerBase t => t.TargetType, _ => null };
            setter.Property = target == null ? null : BindableProperty.Registry.Find(target, name);
            if (setter.Property == null) setter.PropertyName = name;
        }

        private void SetMemberSafe(object obj, string name, string raw, XElement el, List<object> ancestors, Pass pass, bool rethrowNotYet = false)
        {
            object? value = raw;
            if (raw.StartsWith('{'))
            {
                if (raw.StartsWith("{}")) value = raw[2..];
                else
                {
                    value = EvalMarkup(raw, el, obj, name, ancestors, pass);
                    if (value == Skip) return;
                }
            }
            SetMember(obj, name, value, el, ancestors, pass);
        }

        /// <summary>Sets a property by name: binding for bindable properties, conversion of strings, CLR setter or SetValue.</summary>
        private void SetMember(object obj, string name, object? value, XElement el, List<object>? ancestors, Pass? pass)
        {
            var type = obj.GetType();
            var pi = FindProperty(type, name);
            var bp = obj is BindableObject ? BindableProperty.Registry.Find(type, name) : null;

            if (value is BindingBase binding)
            {
                if (pi != null && typeof(BindingBase).IsAssignableFrom(pi.PropertyType) && pi.CanWrite) { pi.SetValue(obj, binding); return; }
                if (bp != null) { ((BindableObject)obj).SetBinding(bp, binding); return; }
                Problem(el, $"{type.Name}.{name} is not bindable; binding skipped");
                return;
            }

            var targetType = pi?.PropertyType ?? bp?.ReturnType;
            if (targetType == null) { Problem(el, $"{type.Name} has no property {name}; skipped"); return; }
            if (value is string s && targetType != typeof(string))
                value = targetType == typeof(Type) ? ResolveTypeName(s, el) : ConvertString(s, targetType, pi, el);
            else if (value != null && !targetType.IsInstanceOfType(value) && ValueConverter.TryConvert(value, targetType, out var conv))
                value = conv;

            if (pi != null && pi.CanWrite && pi.SetMethod!.IsPublic) { pi.SetValue(obj, value); return; }
            if (bp != null) { SetBindable((BindableObject)obj, bp, value); return; }
            if (pi != null && pi.CanRead && pi.GetValue(obj) is { } cur && IsCollection(cur) && value is IEnumerable items and not string)
            {
                foreach (var item in items) AddToCollection(cur, item!, null, el);
                return;
            }
            Problem(el, $"{type.Name}.{name} cannot be set; skipped");
        }

        private static void SetBindable(BindableObject bo, BindableProperty bp, object? value)
        {
            if (value is BindingBase b) bo.SetBinding(bp, b);
            else bo.SetValue(bp, value);
        }

        private object? ConvertString(string s, Type type, MemberInfo? member, XObject at)
        {
            if (type == typeof(string) || type == typeof(object)) return s;
            if (ValueConverter.TryConvert(s, type, out var r, member)) return r;
            throw new FormatException($"cannot convert \"{s}\" to {type.Name}");
        }

        private static PropertyInfo? FindProperty(Type type, string name)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var p = t.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (p != null) return p;
            }
            return null;
        }

        private void WireEvent(object obj, EventInfo ev, string handlerName, XObject at)
        {
            MethodInfo? mi = null;
            for (var t = _root.GetType(); t != null && mi == null; t = t.BaseType)
                mi = t.GetMethods(AnyInstance | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == handlerName && m.GetParameters().Length == 2);
            if (mi == null) { Problem(at, $"event handler {handlerName} not found on {_root.GetType().Name}; {ev.Name} not wired"); return; }
            var d = Delegate.CreateDelegate(ev.EventHandlerType!, _root, mi, false);
            if (d == null) { Problem(at, $"{handlerName} does not match {ev.Name}; not wired"); return; }
            ev.AddEventHandler(obj, d);
        }

        // ---------- names, types and statics ----------

        private (string Xmlns, string Name) SplitPrefixed(string qname, XElement context)
        {
            var colon = qname.IndexOf(':');
            if (colon < 0) return (context.GetDefaultNamespace().NamespaceName, qname.Trim());
            var prefix = qname[..colon].Trim();
            var ns = context.GetNamespaceOfPrefix(prefix)?.NamespaceName ?? prefix;
            return (ns, qname[(colon + 1)..].Trim());
        }

        internal Type? ResolveTypeName(string qname, XElement context)
        {
            var (xmlns, name) = SplitPrefixed(qname, context);
            if (xmlns == XamlLoader.XUri || xmlns == XamlLoader.X2006Uri)
                return name switch { "String" => typeof(string), "Double" => typeof(double), "Int32" => typeof(int), "Boolean" => typeof(bool), "Object" => typeof(object), _ => null };
            return XamlLoader.ResolveType(xmlns, name, _file.Assembly);
        }

        public Type Resolve(string qualifiedTypeName, IServiceProvider? serviceProvider = null)
            => ResolveTypeName(qualifiedTypeName, _rootElement!) ?? throw new XamlParseException($"type {qualifiedTypeName} not found");

        public bool TryResolve(string qualifiedTypeName, out Type? type) { type = ResolveTypeName(qualifiedTypeName, _rootElement!); return type != null; }

        private object? ResolveStatic(string member, XElement context)
        {
            var (xmlns, name) = SplitPrefixed(member, context);
            var dot = name.LastIndexOf('.');
            if (dot < 0) throw new XamlParseException($"x:Static {member}: no member");
            var typeName = name[..dot];
            var memberName = name[(dot + 1)..];
            Type? type = XamlLoader.ResolveType(xmlns, typeName, _file.Assembly);
            if (type == null && typeName.Contains('.'))
            {
                // Nested type: Outer.Inner
                var parts = typeName.Split('.');
                type = XamlLoader.ResolveType(xmlns, parts[0], _file.Assembly);
                for (int i = 1; i < parts.Length && type != null; i++) type = type.GetNestedType(parts[i], BindingFlags.Public | BindingFlags.NonPublic);
            }
            if (type == null) throw new XamlParseException($"x:Static {member}: type not found");
            const BindingFlags sf = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.FlattenHierarchy;
            var f = type.GetField(memberName, sf);
            if (f != null) return f.GetValue(null);
            var p = type.GetProperty(memberName, sf);
            if (p != null) return p.GetValue(null);
            throw new XamlParseException($"x:Static {member}: member not found");
        }

        private bool TryFindResource(string key, List<object>? ancestors, out object? value)
        {
            if (ancestors != null)
                for (int i = ancestors.Count - 1; i >= 0; i--)
                {
                    var rd = ancestors[i] switch
                    {
                        ResourceDictionary d => d,
                        VisualElement { IsResourcesCreated: true } ve => ve.Resources,
                        Application { IsResourcesCreated: true } app => app.Resources,
                        _ => null
                    };
                    if (rd != null && rd.TryGetValue(key, out value)) return true;
                    if (ancestors[i] is Element e && i == 0 && e.Parent != null && e.Parent.TryFindResource(key, out value)) return true;
                }
            var rootRd = _root switch { ResourceDictionary d => d, VisualElement { IsResourcesCreated: true } ve => ve.Resources, Application { IsResourcesCreated: true } a => a.Resources, _ => null };
            if (rootRd != null && rootRd.TryGetValue(key, out value)) return true;
            if (Application.Current is { IsResourcesCreated: true } cur && cur.Resources.TryGetValue(key, out value)) return true;
            if (_ambient != null)
                for (int a = _ambient.Count - 2; a >= 0; a--)
                    for (int i = _ambient[a].Count - 1; i >= 0; i--)
                    {
                        var rd = _ambient[a][i] switch { ResourceDictionary d => d, VisualElement { IsResourcesCreated: true } ve => ve.Resources, Application { IsResourcesCreated: true } ap => ap.Resources, _ => null };
                        if (rd != null && rd.TryGetValue(key, out value)) return true;
                    }
            value = null;
            return false;
        }

        // ---------- markup extensions ----------

        private sealed class Markup
        {
            public string Name = "";
            public List<(string? Key, object Value)> Args = new();
        }

        private static Markup ParseMarkup(string text)
        {
            text = text.Trim();
            if (!text.StartsWith('{') || !text.EndsWith('}')) throw new XamlParseException($"bad markup extension: {text}");
            var inner = text[1..^1].Trim();
            int i = 0;
            while (i < inner.Length && !char.IsWhiteSpace(inner[i]) && inner[i] != ',') i++;
            var m = new Markup { Name = inner[..i] };
            foreach (var part in SplitTopLevel(inner[i..]))
            {
                var p = part.Trim();
                if (p.Length == 0) continue;
                int eq = TopLevelIndexOf(p, '=');
                string? key = null;
                string val = p;
                if (eq > 0 && !p.StartsWith('{')) { key = p[..eq].Trim(); val = p[(eq + 1)..].Trim(); }
                if (val.Length >= 2 && (val[0] == '\'' && val[^1] == '\'' || val[0] == '"' && val[^1] == '"')) { m.Args.Add((key, val[1..^1])); continue; }
                if (val.StartsWith("{}")) { m.Args.Add((key, val[2..])); continue; }
                if (val.StartsWith('{') && val.Length > 1 && !char.IsDigit(val[1])) m.Args.Add((key, ParseMarkup(val)));
                else m.Args.Add((key, val));
            }
            return m;
        }

        private static List<string> SplitTopLevel(string s)
        {
            var parts = new List<string>();
            int depth = 0, start = 0;
            char quote = '\0';
            for (int i = 0; i < s.Length; i++)
            {
                var c = s[i];
                if (quote != '\0') { if (c == quote) quote = '\0'; continue; }
                if (c == '\'') quote = c;
                else if (c == '{') depth++;
                else if (c == '}') depth--;
                else if (c == ',' && depth == 0) { parts.Add(s[start..i]); start = i + 1; }
            }
            parts.Add(s[start..]);
            return parts;
        }

        private static int TopLevelIndexOf(string s, char ch)
        {
            int depth = 0;
            char quote = '\0';
            for (int i = 0; i < s.Length; i++)
            {
                var c = s[i];
                if (quote != '\0') { if (c == quote) quote = '\0'; continue; }
                if (c == '\'') quote = c;
                else if (c == '{') depth++;
                else if (c == '}') depth--;
                else if (c == ch && depth == 0) return i;
            }
            return -1;
        }

        private object? EvalMarkup(string text, XElement el, object? target, object? property, List<object>? ancestors, Pass? pass)
            => Eval(ParseMarkup(text), el, target, property, ancestors, pass);

        private object? ArgValue(object v, XElement el, object? target, List<object>? ancestors, Pass? pass)
            => v is Markup m ? Eval(m, el, target, null, ancestors, pass) : v;

        private object? Eval(Markup m, XElement el, object? target, object? property, List<object>? ancestors, Pass? pass)
        {
            var (xmlns, name) = SplitPrefixed(m.Name, el);
            bool isX = xmlns == XamlLoader.XUri || xmlns == XamlLoader.X2006Uri;
            bool isMaui = xmlns == XamlLoader.MauiUri || xmlns == XamlLoader.FormsUri;
            string? Positional() => m.Args.FirstOrDefault(a => a.Key == null).Value as string;
            object? Named(string key) => m.Args.FirstOrDefault(a => a.Key == key) is { Value: { } v } ? ArgValue(v, el, target, ancestors, pass) : null;
            bool Has(string key) => m.Args.Any(a => a.Key == key);

            if (isX || isMaui)
            {
                switch (name)
                {
                    case "Binding":
                    case "TemplateBinding":
                        {
                            var path = (Named("Path") as string) ?? Positional() ?? ".";
                            IValueConverter? converter = Named("Converter") as IValueConverter;
                            if (Has("Converter") && converter == null) Problem(el, $"Binding {path}: converter not found");
                            var mode = Named("Mode") is string ms && Enum.TryParse<BindingMode>(ms, true, out var bm) ? bm : BindingMode.Default;
                            var param = Named("ConverterParameter");
                            var fmt = Named("StringFormat") as string;
                            if (name == "TemplateBinding")
                                return new TemplateBinding(path, mode, converter, param, fmt);
                            var b = new Binding(path, mode, converter, param, fmt);
                            if (Has("Source")) b.Source = Named("Source");
                            if (Has("TargetNullValue")) b.TargetNullValue = Named("TargetNullValue");
                            if (Has("FallbackValue")) b.FallbackValue = Named("FallbackValue");
                            return b;
                        }
                    case "StaticResource":
                    case "DynamicResource":
                        {
                            var key = (Named("Key") as string) ?? Positional() ?? "";
                            // Outside a Setter, this stub looks a DynamicResource up once and sets
                            // the value it finds, so later changes to that key are not followed;
                            // .NET MAUI keeps the property tied to the key and updates it when the
                            // resource changes.
                            if (name == "DynamicResource" && target is Setter) return new DynamicResourceValue(key);
                            if (TryFindResource(key, ancestors, out var v)) return v;
                            Problem(el, $"{name} {key} not found; skipped");
                            // A StaticResource key that is found nowhere gives Skip, so the
                            // property keeps its default; .NET MAUI throws a XamlParseException
                            // for a missing key.
                            return Skip;
                        }
                    case "Static":
                        return ResolveStatic((Named("Member") as string) ?? Positional() ?? "", el);
                    case "Reference":
                        {
                            var n = (Named("Name") as string) ?? Positional() ?? "";
                            var found = pass?.Scope.FindByName(n);
                            if (found == null && pass != null && !pass.IsRoot) found = NameScope.GetNameScope(_root as BindableObject ?? new Label())?.FindByName(n);
                            return found ?? throw new NotYetException(n);
                        }
                    case "Type":
                        return ResolveTypeName((Named("TypeName") as string) ?? Positional() ?? "", el);
                    case "Null":
                        return null;
                    case "AppThemeBinding":
                        // This stub turns AppThemeBinding into one fixed value, taking Light
                        // first, then Default, then Dark. .NET MAUI instead gives a binding that
                        // switches between the Light and Dark values as the app theme changes.
                        return Named("Light") ?? Named("Default") ?? Named("Dark");
                    case "DataTemplate":
                        {
                            var t = ResolveTypeName(Positional() ?? "", el);
                            return t == null ? Skip : new DataTemplate(t);
                        }
                    case "OnPlatform":
                        // This stub always gives the Android value, or Default when none is set;
                        // .NET MAUI picks the value for the platform the app is running on.
                        return Named("Android") ?? Named("Default");
                    case "OnIdiom":
                        // This stub always gives the Phone value, or Default when none is set;
                        // .NET MAUI picks the value for the idiom of the running device.
                        return Named("Phone") ?? Named("Default");
                }
            }

            var type = XamlLoader.ResolveType(xmlns, name + "Extension", _file.Assembly) ?? XamlLoader.ResolveType(xmlns, name, _file.Assembly);
            // A markup extension type that cannot be found is reported and the attribute is
            // skipped, where .NET MAUI throws a XamlParseException.
            if (type == null) { Problem(el, $"markup extension {m.Name} not found; skipped"); return Skip; }
            var positional = m.Args.Where(a => a.Key == null).Select(a => ArgValue(a.Value, el, target, ancestors, pass)).ToArray();
            object ext;
            var ctor = positional.Length > 0 ? type.GetConstructors().FirstOrDefault(c => c.GetParameters().Length == positional.Length) : null;
            if (ctor != null)
                ext = ctor.Invoke(ctor.GetParameters().Select((p, i) => positional[i] is string s && p.ParameterType != typeof(string) ? ValueConverter.Convert(s, p.ParameterType) : positional[i]).ToArray());
            else
            {
                ext = Activator.CreateInstance(type)!;
                if (positional.Length > 0 && ContentPropertyName(type) is { } cp) SetMember(ext, cp, positional[0], el, ancestors, pass);
            }
            foreach (var (key, v) in m.Args.Where(a => a.Key != null))
                SetMember(ext, key!, ArgValue(v, el, target, ancestors, pass), el, ancestors, pass);
            if (ext is IMarkupExtension me)
                return me.ProvideValue(new XamlServiceProvider(target, property, _root) { TypeResolver = this });
            return ext;
        }
    }
}
