// Stand-in for .NET MAUI (Microsoft.Maui.Controls): styles, setters, triggers, resource dictionaries and templates. No drawing or layout; written for TalvoDex.Mobile.
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Microsoft.Maui.Controls.Xaml;

namespace Microsoft.Maui.Controls
{
    [ContentProperty(nameof(Value))]
    public sealed class Setter
    {
        public BindableProperty? Property { get; set; }
        public object? Value { get; set; }
        public string? TargetName { get; set; }
        /// <summary>Set by the XAML loader when the property could only be named (resolved on the target's type when applied).</summary>
        internal string? PropertyName { get; set; }

        internal BindableProperty? Resolve(BindableObject target)
            => Property ??= PropertyName == null ? null : BindableProperty.Registry.Find(target.GetType(), PropertyName);

        internal object? ValueFor(BindableObject target, BindableProperty p)
        {
            var v = Value;
            if (v is DynamicResourceValue dr)
                v = target is Element e && e.TryFindResource(dr.Key, out var r) ? r : null;
            if (v != null && !p.ReturnType.IsInstanceOfType(v) && ValueConverter.TryConvert(v, p.ReturnType, out var c)) v = c;
            return v;
        }
    }

    /// <summary>Marks a setter value that names a resource looked up when the setter is applied.</summary>
    internal sealed record DynamicResourceValue(string Key);

    [ContentProperty(nameof(Setters))]
    public sealed class Style
    {
        public Style() { }
        public Style(Type targetType) { TargetType = targetType; }
        public Type TargetType { get; set; } = typeof(VisualElement);
        public IList<Setter> Setters { get; } = new List<Setter>();
        public IList<TriggerBase> Triggers { get; } = new List<TriggerBase>();
        public Style? BasedOn { get; set; }
        public bool ApplyToDerivedTypes { get; set; }
        public string? Class { get; set; }

        private IEnumerable<Setter> AllSetters => (BasedOn?.AllSetters ?? Enumerable.Empty<Setter>()).Concat(Setters);

        internal void Apply(VisualElement target)
        {
            foreach (var s in AllSetters)
            {
                var p = s.Resolve(target);
                if (p == null) { XamlLoader.Trace($"Style setter {s.PropertyName} not found on {target.GetType().Name}"); continue; }
                target.SetStyleValue(p, s.ValueFor(target, p), true);
            }
            foreach (var t in Triggers) t.AttachTo(target);
        }

        internal void Unapply(VisualElement target)
        {
            foreach (var t in Triggers) t.DetachFrom(target);
            foreach (var s in AllSetters)
                if (s.Resolve(target) is { } p) target.SetStyleValue(p, null, false);
        }
    }

    public abstract class TriggerBase : BindableObject, IAttachedObject
    {
        protected TriggerBase(Type targetType) { TargetType = targetType; }
        public Type TargetType { get; set; }
        public IList<Setter> Setters { get; } = new List<Setter>();
        public bool IsSealed { get; set; }

        private readonly Dictionary<BindableObject, bool> _active = new();

        void IAttachedObject.AttachTo(BindableObject bindable) => AttachTo(bindable);
        void IAttachedObject.DetachFrom(BindableObject bindable) => DetachFrom(bindable);

        internal abstract void AttachTo(BindableObject target);
        internal abstract void DetachFrom(BindableObject target);

        internal void SetActive(BindableObject target, bool active)
        {
            _active.TryGetValue(target, out var was);
            if (was == active) return;
            _active[target] = active;
            foreach (var s in Setters)
            {
                var p = s.Resolve(target);
                if (p == null) { XamlLoader.Trace($"Trigger setter {s.PropertyName} not found on {target.GetType().Name}"); continue; }
                target.SetTriggerValue(p, this, active ? s.ValueFor(target, p) : null, active);
            }
        }

        internal void Forget(BindableObject target) { SetActive(target, false); _active.Remove(target); }

        /// <summary>Compares a bound value with a trigger's Value (which may be a XAML string).</summary>
        internal static bool Matches(object? bound, object? expected)
        {
            if (bound == null) return expected == null;
            if (expected == null) return false;
            if (Equals(bound, expected)) return true;
            if (ValueConverter.TryConvert(expected, bound.GetType(), out var conv) && Equals(bound, conv)) return true;
            return string.Equals(bound.ToString(), expected.ToString(), StringComparison.OrdinalIgnoreCase);
        }

        private static int _counter;

        /// <summary>Makes a private attached property that follows a binding on the target and calls back on change.</summary>
        internal static BindableProperty WatchProperty(Action<BindableObject, object?> changed)
            => BindableProperty.CreateAttached("TriggerWatch" + Interlocked.Increment(ref _counter), typeof(object), typeof(TriggerBase), null,
                propertyChanged: (b, o, n) => changed(b, n));
    }

    [ContentProperty(nameof(Setters))]
    public sealed class DataTrigger : TriggerBase
    {
        private BindableProperty? _watch;
        private BindingBase? _binding;
        private readonly List<BindableObject> _targets = new();
        public DataTrigger(Type targetType) : base(targetType) { }
        /// <summary>A binding set once the trigger is attached (its x:Reference names a later element) is followed from then on.</summary>
        public BindingBase? Binding
        {
            get => _binding;
            set { _binding = value; foreach (var target in _targets.ToList()) AttachTo(target); }
        }
        public object? Value { get; set; }

        internal override void AttachTo(BindableObject target)
        {
            if (!_targets.Contains(target)) _targets.Add(target);
            _watch ??= WatchProperty((b, v) => SetActive(b, Matches(v, Value)));
            if (Binding != null) target.SetBinding(_watch, Binding);
            SetActive(target, Matches(target.GetValue(_watch), Value));
        }

        internal override void DetachFrom(BindableObject target)
        {
            _targets.Remove(target);
            if (_watch != null) { target.RemoveBinding(_watch); target.ClearValue(_watch); }
            Forget(target);
        }
    }

    public abstract class Condition
    {
        internal abstract void Attach(BindableObject target, Action<BindableObject> changed);
        internal abstract void Detach(BindableObject target);
        internal abstract bool IsTrue(BindableObject target);
    }

    public sealed class BindingCondition : Condition
    {
        private BindableProperty? _watch;
        public BindingBase? Binding { get; set; }
        public object? Value { get; set; }

        internal override void Attach(BindableObject target, Action<BindableObject> changed)
        {
            _watch ??= TriggerBase.WatchProperty((b, v) => changed(b));
            if (Binding != null) target.SetBinding(_watch, Binding);
        }
        internal override void Detach(BindableObject target) { if (_watch != null) { target.RemoveBinding(_watch); target.ClearValue(_watch); } }
        internal override bool IsTrue(BindableObject target) => _watch != null && TriggerBase.Matches(target.GetValue(_watch), Value);
    }

    [ContentProperty(nameof(Setters))]
    public sealed class MultiTrigger : TriggerBase
    {
        public MultiTrigger(Type targetType) : base(targetType) { }
        public IList<Condition> Conditions { get; } = new List<Condition>();

        internal override void AttachTo(BindableObject target)
        {
            foreach (var c in Conditions) c.Attach(target, Evaluate);
            Evaluate(target);
        }

        private void Evaluate(BindableObject target) => SetActive(target, Conditions.Count > 0 && Conditions.All(c => c.IsTrue(target)));

        internal override void DetachFrom(BindableObject target)
        {
            foreach (var c in Conditions) c.Detach(target);
            Forget(target);
        }
    }

    /// <summary>Keyed resources with merged dictionaries; implicit styles are keyed by their target type's full name.</summary>
    public class ResourceDictionary : IDictionary<string, object>
    {
        private readonly Dictionary<string, object> _inner = new();
        private readonly ObservableCollection<ResourceDictionary> _merged = new();
        private Uri? _source;

        public ICollection<ResourceDictionary> MergedDictionaries => _merged;

        [TypeConverter(typeof(UriTypeConverter))]
        public Uri? Source
        {
            get => _source;
            // Setting Source here only stores the Uri. MAUI also loads the dictionary found at
            // that source and makes its resources available, which this stub never does, so
            // lookups never see resources from it.
            set => _source = value;
        }

        public object this[string key]
        {
            get => TryGetValue(key, out var v) ? v! : throw new KeyNotFoundException($"The resource '{key}' is not present in the dictionary.");
            set => _inner[key] = value;
        }

        /// <summary>
        /// A key that is already present is silently overwritten here, whereas MAUI's
        /// ResourceDictionary.Add throws ArgumentException for a duplicate key. The indexer setter
        /// overwrites in both.
        /// </summary>
        public void Add(string key, object value) => _inner[key] = value;
        /// <summary>
        /// The style is keyed by its target type's full name even when Class is set, replacing any
        /// earlier implicit style for that type. MAUI files a style that has a Class under a class
        /// key instead.
        /// </summary>
        public void Add(Style style) => _inner[style.TargetType.FullName!] = style;
        public void Add(ResourceDictionary mergedResourceDictionary) => _merged.Add(mergedResourceDictionary);

        public bool TryGetValue(string key, out object value)
        {
            if (_inner.TryGetValue(key, out value!)) return true;
            for (int i = _merged.Count - 1; i >= 0; i--)
                if (_merged[i].TryGetValue(key, out value)) return true;
            value = null!;
            return false;
        }

        public bool ContainsKey(string key) => TryGetValue(key, out _);
        public bool Remove(string key) => _inner.Remove(key);
        public void Clear() => _inner.Clear();
        public ICollection<string> Keys => _inner.Keys;
        public ICollection<object> Values => _inner.Values;
        public int Count => _inner.Count;
        public bool IsReadOnly => false;
        void ICollection<KeyValuePair<string, object>>.Add(KeyValuePair<string, object> item) => _inner[item.Key] = item.Value;
        bool ICollection<KeyValuePair<string, object>>.Contains(KeyValuePair<string, object> item) => ((ICollection<KeyValuePair<string, object>>)_inner).Contains(item);
        void ICollection<KeyValuePair<string, object>>.CopyTo(KeyValuePair<string, object>[] array, int arrayIndex) => ((ICollection<KeyValuePair<string, object>>)_inner).CopyTo(array, arrayIndex);
        bool ICollection<KeyValuePair<string, object>>.Remove(KeyValuePair<string, object> item) => _inner.Remove(item.Key);
        public IEnumerator<KeyValuePair<string, object>> GetEnumerator() => _inner.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public abstract class ElementTemplate
    {
        private readonly Func<object>? _loadTemplate;
        internal ElementTemplate() { }
        internal ElementTemplate(Func<object> loadTemplate) { _loadTemplate = loadTemplate; }
        /// <summary>Set by the XAML loader: builds the template's content from its XML.</summary>
        internal Func<object>? LoaderFactory { get; set; }
        internal Type? ContentType { get; set; }

        public object CreateContent()
        {
            if (LoaderFactory != null) return LoaderFactory();
            if (_loadTemplate != null) return _loadTemplate();
            if (ContentType != null) return Activator.CreateInstance(ContentType)!;
            throw new InvalidOperationException("This template has no content.");
        }
    }

    public class DataTemplate : ElementTemplate
    {
        public DataTemplate() { }
        public DataTemplate(Type type) { ContentType = type; }
        public DataTemplate(Func<object> loadTemplate) : base(loadTemplate) { }
        public IDictionary<BindableProperty, object> Values { get; } = new Dictionary<BindableProperty, object>();
        public void SetValue(BindableProperty property, object value) => Values[property] = value;
    }

    public abstract class DataTemplateSelector : DataTemplate
    {
        public DataTemplate SelectTemplate(object item, BindableObject? container)
        {
            var t = OnSelectTemplate(item, container!);
            // A selector returned by OnSelectTemplate is asked in turn here, through as many
            // levels as it takes. MAUI throws NotSupportedException when a selector returns
            // another DataTemplateSelector.
            return t is DataTemplateSelector s ? s.SelectTemplate(item, container) : t;
        }
        protected abstract DataTemplate OnSelectTemplate(object item, BindableObject container);
    }

    public class ControlTemplate : ElementTemplate
    {
        public ControlTemplate() { }
        public ControlTemplate(Type type) { ContentType = type; }
        public ControlTemplate(Func<object> createTemplate) : base(createTemplate) { }
    }

    internal static class TemplateHelper
    {
        /// <summary>Creates the view for an item: selector, template content (ViewCell unwrapped), binding context = item.</summary>
        public static View? CreateItemView(object? template, object? item, BindableObject container)
        {
            var dt = template as DataTemplate;
            if (dt is DataTemplateSelector sel) dt = sel.SelectTemplate(item!, container);
            object? content = dt?.CreateContent();
            if (content == null) content = new Label { Text = item?.ToString() };
            if (content is ViewCell cell) content = cell.View;
            if (content is not View v) return null;
            if (dt != null) foreach (var kv in dt.Values) v.SetValue(kv.Key, kv.Value);
            v.BindingContext = item;
            return v;
        }
    }
}
