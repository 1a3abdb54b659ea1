// Stand-in for .NET MAUI (Microsoft.Maui.Controls): the bindable property system. No drawing or layout; written for TalvoDex.Mobile.
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Microsoft.Maui.Dispatching;

namespace Microsoft.Maui.Controls
{
    public enum BindingMode { Default, TwoWay, OneWay, OneWayToSource, OneTime }

    public sealed class BindableProperty
    {
        public delegate void BindingPropertyChangedDelegate(BindableObject bindable, object oldValue, object newValue);
        public delegate void BindingPropertyChangingDelegate(BindableObject bindable, object oldValue, object newValue);
        public delegate object CoerceValueDelegate(BindableObject bindable, object value);
        public delegate bool ValidateValueDelegate(BindableObject bindable, object value);
        public delegate object CreateDefaultValueDelegate(BindableObject bindable);

        public static readonly object UnsetValue = new();

        public string PropertyName { get; }
        public Type ReturnType { get; }
        public Type DeclaringType { get; }
        public object? DefaultValue { get; }
        public BindingMode DefaultBindingMode { get; }
        public bool IsReadOnly { get; }
        internal bool IsAttached { get; }
        internal BindingPropertyChangedDelegate? PropertyChanged { get; }
        internal BindingPropertyChangingDelegate? PropertyChanging { get; }
        internal CoerceValueDelegate? CoerceValue { get; }
        internal ValidateValueDelegate? ValidateValue { get; }
        internal CreateDefaultValueDelegate? DefaultValueCreator { get; }

        private BindableProperty(string propertyName, Type returnType, Type declaringType, object? defaultValue, BindingMode defaultBindingMode,
            ValidateValueDelegate? validateValue, BindingPropertyChangedDelegate? propertyChanged, BindingPropertyChangingDelegate? propertyChanging,
            CoerceValueDelegate? coerceValue, CreateDefaultValueDelegate? defaultValueCreator, bool isReadOnly, bool isAttached)
        {
            PropertyName = propertyName;
            ReturnType = returnType;
            DeclaringType = declaringType;
            if (defaultValue == null && returnType.IsValueType && Nullable.GetUnderlyingType(returnType) == null)
                defaultValue = Activator.CreateInstance(returnType);
            else if (defaultValue != null && !returnType.IsInstanceOfType(defaultValue))
                defaultValue = Xaml.ValueConverter.Convert(defaultValue, returnType);
            DefaultValue = defaultValue;
            DefaultBindingMode = defaultBindingMode == BindingMode.Default ? BindingMode.OneWay : defaultBindingMode;
            ValidateValue = validateValue;
            PropertyChanged = propertyChanged;
            PropertyChanging = propertyChanging;
            CoerceValue = coerceValue;
            DefaultValueCreator = defaultValueCreator;
            IsReadOnly = isReadOnly;
            IsAttached = isAttached;
            Registry.Register(this);
        }

        public static BindableProperty Create(string propertyName, Type returnType, Type declaringType, object? defaultValue = null,
            BindingMode defaultBindingMode = BindingMode.OneWay, ValidateValueDelegate? validateValue = null,
            BindingPropertyChangedDelegate? propertyChanged = null, BindingPropertyChangingDelegate? propertyChanging = null,
            CoerceValueDelegate? coerceValue = null, CreateDefaultValueDelegate? defaultValueCreator = null)
            => new(propertyName, returnType, declaringType, defaultValue, defaultBindingMode, validateValue, propertyChanged, propertyChanging, coerceValue, defaultValueCreator, false, false);

        public static BindableProperty CreateAttached(string propertyName, Type returnType, Type declaringType, object? defaultValue,
            BindingMode defaultBindingMode = BindingMode.OneWay, ValidateValueDelegate? validateValue = null,
            BindingPropertyChangedDelegate? propertyChanged = null, BindingPropertyChangingDelegate? propertyChanging = null,
            CoerceValueDelegate? coerceValue = null, CreateDefaultValueDelegate? defaultValueCreator = null)
            => new(propertyName, returnType, declaringType, defaultValue, defaultBindingMode, validateValue, propertyChanged, propertyChanging, coerceValue, defaultValueCreator, false, true);

        public static BindablePropertyKey CreateReadOnly(string propertyName, Type returnType, Type declaringType, object? defaultValue,
            BindingMode defaultBindingMode = BindingMode.OneWayToSource, ValidateValueDelegate? validateValue = null,
            BindingPropertyChangedDelegate? propertyChanged = null, BindingPropertyChangingDelegate? propertyChanging = null,
            CoerceValueDelegate? coerceValue = null, CreateDefaultValueDelegate? defaultValueCreator = null)
            => new(new(propertyName, returnType, declaringType, defaultValue, defaultBindingMode, validateValue, propertyChanged, propertyChanging, coerceValue, defaultValueCreator, true, false));

        internal object? GetDefault(BindableObject bindable) => DefaultValueCreator != null ? DefaultValueCreator(bindable) : DefaultValue;

        public override string ToString() => $"{DeclaringType.Name}.{PropertyName}";

        /// <summary>Index of properties by declaring type and name, for the XAML loader and setters.</summary>
        internal static class Registry
        {
            private static readonly Dictionary<(Type, string), BindableProperty> _map = new();
            public static void Register(BindableProperty p) { lock (_map) _map[(p.DeclaringType, p.PropertyName)] = p; }

            public static BindableProperty? Find(Type type, string name)
            {
                // Static XxxProperty fields are the source of truth (forces static ctor runs).
                for (var t = type; t != null; t = t.BaseType)
                {
                    var f = t.GetField(name + "Property", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.DeclaredOnly);
                    if (f != null && f.GetValue(null) is BindableProperty bp) return bp;
                    lock (_map) if (_map.TryGetValue((t, name), out var p)) return p;
                }
                return null;
            }
        }
    }

    public sealed class BindablePropertyKey
    {
        internal BindablePropertyKey(BindableProperty property) { BindableProperty = property; }
        public BindableProperty BindableProperty { get; }
    }

    /// <summary>Objects that have bindable properties, bindings and a binding context.</summary>
    public abstract class BindableObject : INotifyPropertyChanged
    {
        public static readonly BindableProperty BindingContextProperty =
            BindableProperty.Create(nameof(BindingContext), typeof(object), typeof(BindableObject), null,
                propertyChanged: (b, o, n) => b.BindingContextChangedInternal());

        internal sealed class Slot
        {
            public bool HasLocal;
            public object? Local;
            public bool HasStyle;
            public object? StyleValue;
            public bool HasInherited;
            public object? Inherited;
            public List<(object Owner, object? Value)>? TriggerValues;
            public BindingExpression? Binding;
            public object? Effective;
            public bool HasEffective;
        }

        private readonly Dictionary<BindableProperty, Slot> _slots = new();

        public event PropertyChangedEventHandler? PropertyChanged;
        public event PropertyChangingEventHandler? PropertyChanging;
        public event EventHandler? BindingContextChanged;

        public IDispatcher Dispatcher => Microsoft.Maui.Dispatching.Dispatcher.Current;

        public object? BindingContext
        {
            get => GetValue(BindingContextProperty);
            set => SetValue(BindingContextProperty, value);
        }

        private Slot GetSlot(BindableProperty p)
        {
            if (!_slots.TryGetValue(p, out var s)) _slots[p] = s = new Slot();
            return s;
        }

        public object? GetValue(BindableProperty property)
        {
            if (property == null) throw new ArgumentNullException(nameof(property));
            if (_slots.TryGetValue(property, out var s) && s.HasEffective) return s.Effective;
            var s2 = GetSlot(property);
            s2.Effective = property.GetDefault(this);
            s2.HasEffective = true;
            return s2.Effective;
        }

        public bool IsSet(BindableProperty property) => _slots.TryGetValue(property, out var s) && (s.HasLocal || s.HasStyle || s.TriggerValues?.Count > 0);

        public void SetValue(BindableProperty property, object? value)
        {
            // A null property fails here with a NullReferenceException, while MAUI throws an
            // ArgumentNullException.
            if (property.IsReadOnly) throw new InvalidOperationException($"The BindableProperty \"{property.PropertyName}\" is readonly.");
            SetValueCore(property, value, fromBinding: false);
        }

        public void SetValue(BindablePropertyKey propertyKey, object? value) => SetValueCore(propertyKey.BindableProperty, value, fromBinding: false);

        internal void SetValueCore(BindableProperty property, object? value, bool fromBinding)
        {
            value = CoerceToType(property, value);
            if (!IsAcceptable(property, value))
            {
                Xaml.XamlLoader.Trace($"{GetType().Name}.{property.PropertyName}: value '{value}' is not a {property.ReturnType.Name}; ignored");
                return;
            }
            if (property.ValidateValue != null && !property.ValidateValue(this, value!))
                throw new ArgumentException($"Value is an invalid value for {property.PropertyName}", nameof(value));
            var s = GetSlot(property);
            if (!fromBinding && s.Binding != null)
            {
                var mode = s.Binding.Mode;
                if (mode == BindingMode.OneWay || mode == BindingMode.OneTime) { s.Binding.Detach(); s.Binding = null; }
            }
            s.HasLocal = true;
            s.Local = value;
            Recompute(property, s, fromBinding);
        }

        /// <summary>
        /// This stub does not reject read-only properties here, unlike MAUI, which throws
        /// InvalidOperationException unless the BindablePropertyKey overload is used. It also
        /// leaves any binding on the property in place.
        /// </summary>
        public void ClearValue(BindableProperty property)
        {
            if (!_slots.TryGetValue(property, out var s)) return;
            s.HasLocal = false;
            s.Local = null;
            Recompute(property, s, false);
        }

        public void ClearValue(BindablePropertyKey propertyKey) => ClearValue(propertyKey.BindableProperty);

        internal void SetStyleValue(BindableProperty property, object? value, bool set)
        {
            var s = GetSlot(property);
            value = set ? CoerceToType(property, value) : null;
            if (set && !IsAcceptable(property, value)) return;
            s.HasStyle = set;
            s.StyleValue = value;
            Recompute(property, s, false);
        }

        internal void SetTriggerValue(BindableProperty property, object owner, object? value, bool set)
        {
            var s = GetSlot(property);
            s.TriggerValues ??= new();
            s.TriggerValues.RemoveAll(t => ReferenceEquals(t.Owner, owner));
            value = set ? CoerceToType(property, value) : null;
            if (set && IsAcceptable(property, value)) s.TriggerValues.Add((owner, value));
            Recompute(property, s, false);
        }

        internal void SetInheritedValue(BindableProperty property, object? value)
        {
            var s = GetSlot(property);
            s.HasInherited = true;
            s.Inherited = value;
            Recompute(property, s, false);
            if (property == BindingContextProperty && s.Binding != null) s.Binding.Apply();
        }

        internal object? InheritedBindingContext => _slots.TryGetValue(BindingContextProperty, out var s) ? s.Inherited : null;

        internal bool HasLocalValue(BindableProperty property) => _slots.TryGetValue(property, out var s) && s.HasLocal;

        private static bool IsAcceptable(BindableProperty property, object? value)
            => value == null ? !property.ReturnType.IsValueType || Nullable.GetUnderlyingType(property.ReturnType) != null : property.ReturnType.IsInstanceOfType(value);

        private static object? CoerceToType(BindableProperty property, object? value)
        {
            if (value == null || property.ReturnType.IsInstanceOfType(value)) return value;
            return Xaml.ValueConverter.TryConvert(value, property.ReturnType, out var r) ? r : value;
        }

        private void Recompute(BindableProperty property, Slot s, bool fromBinding)
        {
            object? newValue;
            if (s.TriggerValues is { Count: > 0 }) newValue = s.TriggerValues[^1].Value;
            else if (s.HasLocal) newValue = s.Local;
            else if (s.HasStyle) newValue = s.StyleValue;
            else if (s.HasInherited) newValue = s.Inherited;
            else newValue = property.GetDefault(this);

            if (property.CoerceValue != null) newValue = property.CoerceValue(this, newValue!);

            var oldValue = s.HasEffective ? s.Effective : property.GetDefault(this);
            bool changed = !Equals(oldValue, newValue);
            if (!changed) { s.Effective = newValue; s.HasEffective = true; return; }

            property.PropertyChanging?.Invoke(this, oldValue!, newValue!);
            OnPropertyChanging(property.PropertyName);
            s.Effective = newValue;
            s.HasEffective = true;
            // As MAUI does: a two-way binding hands the value to its source before the property's change handlers run.
            if (!fromBinding) s.Binding?.TargetChanged(newValue);
            property.PropertyChanged?.Invoke(this, oldValue!, newValue!);
            OnPropertyChanged(property.PropertyName);
        }

        protected virtual void OnPropertyChanged([CallerMemberName] string? propertyName = null)
            => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        protected virtual void OnPropertyChanging([CallerMemberName] string? propertyName = null)
            => PropertyChanging?.Invoke(this, new PropertyChangingEventArgs(propertyName));

        /// <summary>
        /// This stub handles only Binding and TemplateBinding. Other BindingBase kinds that MAUI
        /// accepts, such as MultiBinding, fail the cast to Binding here.
        /// </summary>
        public void SetBinding(BindableProperty targetProperty, BindingBase binding)
        {
            if (binding is TemplateBinding tb) binding = tb.ToBinding(this);
            var s = GetSlot(targetProperty);
            s.Binding?.Detach();
            s.Binding = new BindingExpression(this, targetProperty, (Binding)binding);
            s.Binding.Apply();
        }

        public void RemoveBinding(BindableProperty property)
        {
            if (_slots.TryGetValue(property, out var s) && s.Binding != null) { s.Binding.Detach(); s.Binding = null; }
        }

        internal BindingExpression? GetBinding(BindableProperty property) => _slots.TryGetValue(property, out var s) ? s.Binding : null;

        public static void SetInheritedBindingContext(BindableObject bindable, object? value) => bindable.SetInheritedValue(BindingContextProperty, value);

        private void BindingContextChangedInternal()
        {
            foreach (var s in _slots.Values.ToList())
                if (s.Binding is { } b && b.UsesBindingContext && b.Property != BindingContextProperty) b.Apply();
            OnBindingContextChanged();
        }

        protected virtual void OnBindingContextChanged() => BindingContextChanged?.Invoke(this, EventArgs.Empty);

        internal IEnumerable<BindableProperty> SetProperties => _slots.Keys;
    }

    public static class BindableObjectExtensions
    {
        public static void SetBinding(this BindableObject self, BindableProperty targetProperty, string path, BindingMode mode = BindingMode.Default,
            IValueConverter? converter = null, string? stringFormat = null)
            => self.SetBinding(targetProperty, new Binding(path, mode, converter, stringFormat: stringFormat));
    }
}
