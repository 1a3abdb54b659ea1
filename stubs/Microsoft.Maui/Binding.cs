// Stand-in for .NET MAUI (Microsoft.Maui.Controls): bindings, converters and the binding engine. No drawing or layout; written for TalvoDex.Mobile.
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace Microsoft.Maui.Controls
{
    public interface IValueConverter
    {
        object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture);
        object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture);
    }

    public abstract class BindingBase
    {
        public BindingMode Mode { get; set; }
        public string? StringFormat { get; set; }
        public object? TargetNullValue { get; set; }
        public object? FallbackValue { get; set; }
    }

    public sealed class Binding : BindingBase
    {
        public const string SelfPath = ".";
        public Binding() { }
        public Binding(string path, BindingMode mode = BindingMode.Default, IValueConverter? converter = null,
            object? converterParameter = null, string? stringFormat = null, object? source = null)
        {
            Path = path;
            Mode = mode;
            Converter = converter;
            ConverterParameter = converterParameter;
            StringFormat = stringFormat;
            Source = source;
        }
        public string Path { get; set; } = SelfPath;
        public IValueConverter? Converter { get; set; }
        public object? ConverterParameter { get; set; }
        public object? Source { get; set; }
        /// <summary>Used by TemplateBinding: source is the templated parent, found when applied.</summary>
        internal Func<BindableObject, object?>? SourceResolver { get; set; }
    }

    /// <summary>Binding to a property of the templated parent (the control whose ControlTemplate holds the element).</summary>
    public sealed class TemplateBinding : BindingBase
    {
        public TemplateBinding() { }
        public TemplateBinding(string path, BindingMode mode = BindingMode.Default, IValueConverter? converter = null, object? converterParameter = null, string? stringFormat = null)
        { Path = path; Mode = mode; Converter = converter; ConverterParameter = converterParameter; StringFormat = stringFormat; }
        public string Path { get; set; } = ".";
        public IValueConverter? Converter { get; set; }
        public object? ConverterParameter { get; set; }

        internal Binding ToBinding(BindableObject target) => new(Path, Mode, Converter, ConverterParameter, StringFormat)
        {
            TargetNullValue = TargetNullValue,
            FallbackValue = FallbackValue,
            SourceResolver = t => FindTemplatedParent(t)
        };

        internal static object? FindTemplatedParent(BindableObject target)
        {
            for (var e = target as Element; e != null; e = e.Parent)
                if (e.TemplatedParent != null) return e.TemplatedParent;
            return null;
        }
    }

    /// <summary>A live binding between a target property and a source path; listens on every INotifyPropertyChanged along the path.</summary>
    internal sealed class BindingExpression
    {
        private readonly WeakReference<BindableObject> _target;
        private readonly Binding _binding;
        private readonly List<(INotifyPropertyChanged Obj, PropertyChangedEventHandler Handler)> _subs = new();
        private bool _applying;
        private object? _lastSource;
        private PathPart? _lastPart;

        public BindableProperty Property { get; }
        public BindingMode Mode { get; }
        public bool UsesBindingContext => _binding.Source == null && _binding.SourceResolver == null;
        public string? Path => _binding.Path;

        public BindingExpression(BindableObject target, BindableProperty property, Binding binding)
        {
            _target = new(target);
            Property = property;
            _binding = binding;
            Mode = binding.Mode == BindingMode.Default ? property.DefaultBindingMode : binding.Mode;
        }

        /// <summary>A source may change on a worker thread while the main thread applies the same binding: the list is locked.</summary>
        public void Detach()
        {
            lock (_subs)
            {
                foreach (var (o, h) in _subs) o.PropertyChanged -= h;
                _subs.Clear();
            }
        }

        private object? GetSource(BindableObject target)
        {
            if (_binding.SourceResolver != null) return _binding.SourceResolver(target);
            if (_binding.Source != null) return _binding.Source;
            if (Property == BindableObject.BindingContextProperty) return target.InheritedBindingContext;
            return target.BindingContext;
        }

        public void Apply()
        {
            if (!_target.TryGetTarget(out var target)) return;
            Detach();
            var source = GetSource(target);
            var parts = PathPart.Parse(_binding.Path);
            object? current = source;
            bool ok = source != null;
            _lastSource = null; _lastPart = null;
            for (int i = 0; i < parts.Count && ok; i++)
            {
                var part = parts[i];
                if (Mode != BindingMode.OneTime && current is INotifyPropertyChanged npc)
                {
                    var name = part.Name;
                    PropertyChangedEventHandler h = (s, e) =>
                    {
                        if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == name || (part.Index != null && (e.PropertyName == "Item[]" || e.PropertyName == $"Item[{part.Index}]")))
                            OnSourceChanged();
                    };
                    npc.PropertyChanged += h;
                    lock (_subs) _subs.Add((npc, h));
                }
                if (i == parts.Count - 1) { _lastSource = current; _lastPart = part; }
                ok = part.TryGet(current!, out current);
                if (ok && current == null && i < parts.Count - 1) ok = false;
            }

            if (Mode == BindingMode.OneWayToSource)
            {
                TargetChanged(target.GetValue(Property));
                return;
            }

            object? value;
            if (!ok)
                value = _binding.FallbackValue ?? Property.GetDefault(target);
            else
                value = ConvertToTarget(current, target);

            _applying = true;
            try { target.SetValueCore(Property, value, fromBinding: true); }
            finally { _applying = false; }
        }

        private void OnSourceChanged() => Apply();

        private object? ConvertToTarget(object? value, BindableObject target)
        {
            if (_binding.Converter != null)
                value = _binding.Converter.Convert(value, Property.ReturnType, _binding.ConverterParameter, CultureInfo.CurrentUICulture);
            if (value == null && _binding.TargetNullValue != null)
                value = _binding.TargetNullValue;
            if (_binding.StringFormat != null && value != null)
                value = string.Format(CultureInfo.CurrentCulture, _binding.StringFormat, value);
            if (value == BindableProperty.UnsetValue) return Property.GetDefault(target);
            if (value != null && !Property.ReturnType.IsInstanceOfType(value))
                value = Xaml.ValueConverter.TryConvert(value, Property.ReturnType, out var r) ? r : Property.GetDefault(target);
            return value;
        }

        /// <summary>The target property changed from outside the binding: push to the source for TwoWay / OneWayToSource.</summary>
        public void TargetChanged(object? newValue)
        {
            if (_applying) return;
            if (Mode != BindingMode.TwoWay && Mode != BindingMode.OneWayToSource) return;
            if (_lastSource == null || _lastPart == null) return;
            var targetType = _lastPart.GetMemberType(_lastSource) ?? typeof(object);
            object? value = newValue;
            if (_binding.Converter != null)
                value = _binding.Converter.ConvertBack(value, targetType, _binding.ConverterParameter, CultureInfo.CurrentUICulture);
            if (value != null && !targetType.IsInstanceOfType(value))
            {
                if (!Xaml.ValueConverter.TryConvert(value, targetType, out value)) return;
            }
            _lastPart.TrySet(_lastSource, value);
        }

        internal sealed class PathPart
        {
            public string Name = "";
            public string? Index;
            public bool Self;

            public static List<PathPart> Parse(string? path)
            {
                var list = new List<PathPart>();
                if (string.IsNullOrWhiteSpace(path) || path.Trim() == ".") { list.Add(new PathPart { Self = true }); return list; }
                foreach (var raw in path.Split('.', StringSplitOptions.RemoveEmptyEntries))
                {
                    var seg = raw.Trim();
                    var b = seg.IndexOf('[');
                    if (b >= 0)
                    {
                        var name = seg[..b];
                        if (name.Length > 0) list.Add(new PathPart { Name = name });
                        var rest = seg[b..];
                        while (rest.StartsWith('['))
                        {
                            var e = rest.IndexOf(']');
                            list.Add(new PathPart { Name = "Item", Index = rest[1..e] });
                            rest = rest[(e + 1)..];
                        }
                    }
                    else list.Add(new PathPart { Name = seg });
                }
                return list;
            }

            public bool TryGet(object obj, out object? value)
            {
                value = null;
                if (Self) { value = obj; return true; }
                try
                {
                    var type = obj.GetType();
                    if (Index != null)
                    {
                        if (obj is IList list && int.TryParse(Index, out var i)) { if (i < 0 || i >= list.Count) return false; value = list[i]; return true; }
                        var ip = FindIndexer(type);
                        if (ip == null) return false;
                        var pt = ip.GetIndexParameters()[0].ParameterType;
                        value = ip.GetValue(obj, new[] { Xaml.ValueConverter.Convert(Index, pt) });
                        return true;
                    }
                    var p = FindProperty(type, Name);
                    if (p != null && p.GetIndexParameters().Length == 0) { value = p.GetValue(obj); return true; }
                    // Public fields are read here before any attached bindable property is tried.
                    // This differs from MAUI, whose bindings resolve only properties and indexers,
                    // so a path that names a field gets a value in this stub but not in MAUI.
                    var f = type.GetField(Name, BindingFlags.Public | BindingFlags.Instance);
                    if (f != null) { value = f.GetValue(obj); return true; }
                    if (obj is BindableObject bo && BindableProperty.Registry.Find(type, Name) is { } bp) { value = bo.GetValue(bp); return true; }
                    return false;
                }
                catch (TargetInvocationException) { return false; }
                catch (KeyNotFoundException) { return false; }
            }

            public Type? GetMemberType(object obj)
            {
                if (Self) return obj.GetType();
                var type = obj.GetType();
                if (Index != null) return FindIndexer(type)?.PropertyType;
                return FindProperty(type, Name)?.PropertyType ?? type.GetField(Name)?.FieldType;
            }

            public void TrySet(object obj, object? value)
            {
                if (Self) return;
                var type = obj.GetType();
                if (Index != null)
                {
                    if (obj is IList list && int.TryParse(Index, out var i)) { list[i] = value; return; }
                    var ip = FindIndexer(type);
                    if (ip?.CanWrite == true) ip.SetValue(obj, value, new[] { Xaml.ValueConverter.Convert(Index, ip.GetIndexParameters()[0].ParameterType) });
                    return;
                }
                var p = FindProperty(type, Name);
                if (p != null && p.CanWrite && p.SetMethod!.IsPublic) { p.SetValue(obj, value); return; }
                // With no public settable property, the value is written to a public field of that
                // name. MAUI bindings never write to fields.
                var f = type.GetField(Name);
                f?.SetValue(obj, value);
            }

            private static PropertyInfo? FindProperty(Type type, string name)
            {
                // Most derived first (handles "new" re-declarations).
                for (var t = type; t != null; t = t.BaseType)
                {
                    var p = t.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                    if (p != null) return p;
                }
                foreach (var i in type.GetInterfaces())
                {
                    var p = i.GetProperty(name);
                    if (p != null) return p;
                }
                return null;
            }

            private static PropertyInfo? FindIndexer(Type type)
                => type.GetProperties().FirstOrDefault(p => p.GetIndexParameters().Length == 1);
        }
    }
}
