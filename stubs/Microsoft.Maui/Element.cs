// Stand-in for .NET MAUI (Microsoft.Maui.Controls): the element tree, name scopes, visual elements and views. No drawing or layout; written for TalvoDex.Mobile.
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Graphics;

namespace Microsoft.Maui.Controls.Internals
{
    public interface INameScope
    {
        object? FindByName(string name);
        void RegisterName(string name, object scopedElement);
        void UnregisterName(string name);
    }

    public sealed class NameScope : INameScope
    {
        private readonly Dictionary<string, object> _names = new();
        public static readonly BindableProperty NameScopeProperty = BindableProperty.CreateAttached("NameScope", typeof(INameScope), typeof(NameScope), null);
        public object? FindByName(string name) => _names.TryGetValue(name, out var o) ? o : null;
        public void RegisterName(string name, object scopedElement) => _names[name] = scopedElement;
        public void UnregisterName(string name) => _names.Remove(name);
        public static INameScope? GetNameScope(BindableObject bindable) => (INameScope?)bindable.GetValue(NameScopeProperty);
        public static void SetNameScope(BindableObject bindable, INameScope? value) => bindable.SetValue(NameScopeProperty, value);
    }

    public interface IResourcesProvider
    {
        bool IsResourcesCreated { get; }
        ResourceDictionary Resources { get; set; }
    }
}

namespace Microsoft.Maui.Controls
{
    /// <summary>Base of everything in the tree: parent, logical children, name lookup, inherited binding context.</summary>
    public abstract class Element : BindableObject
    {
        private Element? _parent;
        private readonly List<Element> _logicalChildren = new();

        public Element? Parent
        {
            get => _parent;
            set
            {
                if (ReferenceEquals(_parent, value)) return;
                OnPropertyChanging(nameof(Parent));
                _parent = value;
                if (value != null && !HasLocalValue(BindingContextProperty))
                    SetInheritedBindingContext(this, value.BindingContext);
                OnParentSet();
                ParentChanged?.Invoke(this, EventArgs.Empty);
                OnPropertyChanged(nameof(Parent));
            }
        }

        public event EventHandler? ParentChanged;
        public event EventHandler<ElementEventArgs>? ChildAdded;
        public event EventHandler<ElementEventArgs>? ChildRemoved;

        public string? StyleId { get; set; }
        /// <summary>
        /// AutomationId is a plain property here and can be set any number of times; MAUI throws
        /// InvalidOperationException when it is set a second time.
        /// </summary>
        public string? AutomationId { get; set; }
        public string? ClassId { get; set; }
        public IElementHandler? Handler { get; set; }

        /// <summary>The control whose ControlTemplate created this element (for TemplateBinding).</summary>
        internal Element? TemplatedParent { get; set; }

        internal IReadOnlyList<Element> LogicalChildrenInternal => _logicalChildren;

        /// <summary>Logical children, for a host walking the tree.</summary>
        public IReadOnlyList<Element> LogicalChildren => _logicalChildren;

        public void AddLogicalChild(Element child)
        {
            if (_logicalChildren.Contains(child)) return;
            _logicalChildren.Add(child);
            child.Parent = this;
            OnChildAdded(child);
        }

        public void RemoveLogicalChild(Element child)
        {
            if (!_logicalChildren.Remove(child)) return;
            if (ReferenceEquals(child.Parent, this)) child.Parent = null;
            OnChildRemoved(child, _logicalChildren.Count);
        }

        protected virtual void OnChildAdded(Element child) => ChildAdded?.Invoke(this, new ElementEventArgs(child));
        protected virtual void OnChildRemoved(Element child, int oldLogicalIndex) => ChildRemoved?.Invoke(this, new ElementEventArgs(child));

        protected virtual void OnParentSet() { }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            foreach (var c in _logicalChildren.ToList())
                SetInheritedBindingContext(c, BindingContext);
        }

        public object? FindByName(string name)
        {
            for (Element? e = this; e != null; e = e.Parent)
                if (NameScope.GetNameScope(e) is { } ns)
                    return ns.FindByName(name);
            return null;
        }

        /// <summary>Every descendant, depth first (logical tree).</summary>
        public IEnumerable<Element> Descendants()
        {
            foreach (var c in _logicalChildren.ToList())
            {
                yield return c;
                foreach (var d in c.Descendants()) yield return d;
            }
        }

        internal virtual ResourceDictionary? ResourcesIfCreated => null;

        internal bool TryFindResource(string key, out object? value)
        {
            for (Element? e = this; e != null; e = e.Parent)
                if (e.ResourcesIfCreated is { } rd && rd.TryGetValue(key, out value)) return true;
            if (Application.Current?.ResourcesIfCreated is { } app && app.TryGetValue(key, out value)) return true;
            value = null;
            return false;
        }
    }

    public static class NameScopeExtensions
    {
        public static T? FindByName<T>(this Element element, string name) => element.FindByName(name) is T t ? t : default;
    }

    public class Shadow : Element
    {
        /// <summary>
        /// Brush, Offset, Radius and Opacity are plain properties here, so they cannot take
        /// bindings or style setters, unlike the bindable properties of MAUI's Shadow.
        /// </summary>
        public Brush? Brush { get; set; }
        public Microsoft.Maui.Graphics.Point Offset { get; set; }
        public float Radius { get; set; } = 10;
        public float Opacity { get; set; } = 1;
    }

    public class ElementEventArgs : EventArgs
    {
        public ElementEventArgs(Element element) { Element = element; }
        public Element Element { get; }
    }

    public class FocusEventArgs : EventArgs
    {
        public FocusEventArgs(VisualElement visualElement, bool isFocused) { VisualElement = visualElement; IsFocused = isFocused; }
        public VisualElement VisualElement { get; }
        public bool IsFocused { get; }
    }

    /// <summary>An element with visual state: visibility, size requests, colors, style, triggers and behaviors.</summary>
    public class VisualElement : Element, IResourcesProvider
    {
        public static readonly BindableProperty IsVisibleProperty = BindableProperty.Create(nameof(IsVisible), typeof(bool), typeof(VisualElement), true);
        public static readonly BindableProperty IsEnabledProperty = BindableProperty.Create(nameof(IsEnabled), typeof(bool), typeof(VisualElement), true);
        public static readonly BindableProperty OpacityProperty = BindableProperty.Create(nameof(Opacity), typeof(double), typeof(VisualElement), 1d);
        public static readonly BindableProperty BackgroundColorProperty = BindableProperty.Create(nameof(BackgroundColor), typeof(Color), typeof(VisualElement), null);
        public static readonly BindableProperty BackgroundProperty = BindableProperty.Create(nameof(Background), typeof(Brush), typeof(VisualElement), null);
        public static readonly BindableProperty WidthRequestProperty = BindableProperty.Create(nameof(WidthRequest), typeof(double), typeof(VisualElement), -1d);
        public static readonly BindableProperty HeightRequestProperty = BindableProperty.Create(nameof(HeightRequest), typeof(double), typeof(VisualElement), -1d);
        public static readonly BindableProperty MinimumWidthRequestProperty = BindableProperty.Create(nameof(MinimumWidthRequest), typeof(double), typeof(VisualElement), -1d);
        public static readonly BindableProperty MinimumHeightRequestProperty = BindableProperty.Create(nameof(MinimumHeightRequest), typeof(double), typeof(VisualElement), -1d);
        public static readonly BindableProperty ScaleProperty = BindableProperty.Create(nameof(Scale), typeof(double), typeof(VisualElement), 1d);
        public static readonly BindableProperty RotationProperty = BindableProperty.Create(nameof(Rotation), typeof(double), typeof(VisualElement), 0d);
        public static readonly BindableProperty TranslationXProperty = BindableProperty.Create(nameof(TranslationX), typeof(double), typeof(VisualElement), 0d);
        public static readonly BindableProperty TranslationYProperty = BindableProperty.Create(nameof(TranslationY), typeof(double), typeof(VisualElement), 0d);
        public static readonly BindableProperty AnchorXProperty = BindableProperty.Create(nameof(AnchorX), typeof(double), typeof(VisualElement), .5d);
        public static readonly BindableProperty AnchorYProperty = BindableProperty.Create(nameof(AnchorY), typeof(double), typeof(VisualElement), .5d);
        public static readonly BindableProperty ShadowProperty = BindableProperty.Create(nameof(Shadow), typeof(Shadow), typeof(VisualElement), null);
        public static readonly BindableProperty InputTransparentProperty = BindableProperty.Create(nameof(InputTransparent), typeof(bool), typeof(VisualElement), false);
        public static readonly BindableProperty IsFocusedProperty = BindableProperty.Create(nameof(IsFocused), typeof(bool), typeof(VisualElement), false);
        public static readonly BindableProperty FlowDirectionProperty = BindableProperty.Create(nameof(FlowDirection), typeof(FlowDirection), typeof(VisualElement), FlowDirection.MatchParent);
        public static readonly BindableProperty StyleProperty = BindableProperty.Create(nameof(Style), typeof(Style), typeof(VisualElement), null,
            propertyChanged: (b, o, n) => ((VisualElement)b).OnStyleChanged((Style?)o, (Style?)n));

        private ResourceDictionary? _resources;
        private Style? _implicitStyle;
        private bool _loaded;

        public VisualElement()
        {
            var triggers = new ObservableCollection<TriggerBase>();
            triggers.CollectionChanged += (s, e) =>
            {
                if (e.OldItems != null) foreach (TriggerBase t in e.OldItems) t.DetachFrom(this);
                if (e.NewItems != null) foreach (TriggerBase t in e.NewItems) t.AttachTo(this);
            };
            Triggers = triggers;
            var behaviors = new ObservableCollection<Behavior>();
            behaviors.CollectionChanged += (s, e) =>
            {
                if (e.OldItems != null) foreach (Behavior b in e.OldItems) ((IAttachedObject)b).DetachFrom(this);
                if (e.NewItems != null) foreach (Behavior b in e.NewItems) ((IAttachedObject)b).AttachTo(this);
            };
            Behaviors = behaviors;
        }

        public bool IsVisible { get => (bool)GetValue(IsVisibleProperty)!; set => SetValue(IsVisibleProperty, value); }
        public bool IsEnabled { get => (bool)GetValue(IsEnabledProperty)!; set => SetValue(IsEnabledProperty, value); }
        public double Opacity { get => (double)GetValue(OpacityProperty)!; set => SetValue(OpacityProperty, value); }
        public Color? BackgroundColor { get => (Color?)GetValue(BackgroundColorProperty); set => SetValue(BackgroundColorProperty, value); }
        public Brush? Background { get => (Brush?)GetValue(BackgroundProperty); set => SetValue(BackgroundProperty, value); }
        public double WidthRequest { get => (double)GetValue(WidthRequestProperty)!; set => SetValue(WidthRequestProperty, value); }
        public double HeightRequest { get => (double)GetValue(HeightRequestProperty)!; set => SetValue(HeightRequestProperty, value); }
        public double MinimumWidthRequest { get => (double)GetValue(MinimumWidthRequestProperty)!; set => SetValue(MinimumWidthRequestProperty, value); }
        public double MinimumHeightRequest { get => (double)GetValue(MinimumHeightRequestProperty)!; set => SetValue(MinimumHeightRequestProperty, value); }
        public double Scale { get => (double)GetValue(ScaleProperty)!; set => SetValue(ScaleProperty, value); }
        public double Rotation { get => (double)GetValue(RotationProperty)!; set => SetValue(RotationProperty, value); }
        public double TranslationX { get => (double)GetValue(TranslationXProperty)!; set => SetValue(TranslationXProperty, value); }
        public double TranslationY { get => (double)GetValue(TranslationYProperty)!; set => SetValue(TranslationYProperty, value); }
        public double AnchorX { get => (double)GetValue(AnchorXProperty)!; set => SetValue(AnchorXProperty, value); }
        public double AnchorY { get => (double)GetValue(AnchorYProperty)!; set => SetValue(AnchorYProperty, value); }
        public Shadow? Shadow { get => (Shadow?)GetValue(ShadowProperty); set => SetValue(ShadowProperty, value); }
        /// <summary>No layout here: the position is always 0.</summary>
        public double X => 0;
        public double Y => 0;
        public bool InputTransparent { get => (bool)GetValue(InputTransparentProperty)!; set => SetValue(InputTransparentProperty, value); }
        public bool IsFocused => (bool)GetValue(IsFocusedProperty)!;
        public FlowDirection FlowDirection { get => (FlowDirection)GetValue(FlowDirectionProperty)!; set => SetValue(FlowDirectionProperty, value); }

        /// <summary>No layout here: the size is the size request (or -1).</summary>
        public double Width => WidthRequest;
        public double Height => HeightRequest;
        public Rect Bounds => new(0, 0, Width, Height);

        public IList<TriggerBase> Triggers { get; }
        public IList<string> StyleClass { get; set; } = new List<string>();
        public Style? Style { get => (Style?)GetValue(StyleProperty); set => SetValue(StyleProperty, value); }
        public IList<Behavior> Behaviors { get; }

        public ResourceDictionary Resources
        {
            get => _resources ??= new ResourceDictionary();
            set { _resources = value; OnPropertyChanged(nameof(Resources)); }
        }
        public bool IsResourcesCreated => _resources != null;
        internal override ResourceDictionary? ResourcesIfCreated => _resources;

        public event EventHandler<FocusEventArgs>? Focused;
        public event EventHandler<FocusEventArgs>? Unfocused;
        /// <summary>Sets the property to the application's resource of that key (resources are resolved once here, as DynamicResource is at load time).</summary>
        public void SetDynamicResource(BindableProperty property, string key)
        {
            // Only the application's dictionary is searched, and only once: the element's own
            // dictionary and its ancestors' are skipped, and later changes to the resource never
            // reach the property. MAUI searches up the element tree and keeps following the key. A
            // missing key leaves the property as it was.
            if (Application.Current?.Resources is { } resources && resources.TryGetValue(key, out var value)) SetValue(property, value);
        }

        public event EventHandler? Loaded;
        public event EventHandler? Unloaded;
        public event EventHandler? SizeChanged;

        public bool IsLoaded => _loaded;

        public bool Focus()
        {
            // Focus succeeds whenever the element is enabled, and it sets IsFocused without
            // clearing it on any other element; in MAUI the platform handler decides whether focus
            // moves.
            if (!IsEnabled) return false;
            SetValue(IsFocusedProperty, true);
            Focused?.Invoke(this, new FocusEventArgs(this, true));
            return true;
        }

        public void Unfocus()
        {
            if (!IsFocused) return;
            SetValue(IsFocusedProperty, false);
            Unfocused?.Invoke(this, new FocusEventArgs(this, false));
        }

        protected virtual void OnSizeAllocated(double width, double height) => SizeChanged?.Invoke(this, EventArgs.Empty);

        /// <summary>Raises Loaded on this element and its descendants that have not had it yet (the host calls this through Page appearing).</summary>
        internal void SendLoaded()
        {
            if (!_loaded)
            {
                _loaded = true;
                // SizeChanged is raised here once per load, with the requested size (-1 where no
                // request is set); MAUI raises it after each layout with the measured size.
                OnSizeAllocated(Width, Height);
                Loaded?.Invoke(this, EventArgs.Empty);
            }
            foreach (var c in LogicalChildrenInternal.ToList())
                if (c is VisualElement ve) ve.SendLoaded();
        }

        internal void SendUnloaded()
        {
            if (!_loaded) return;
            _loaded = false;
            Unloaded?.Invoke(this, EventArgs.Empty);
            foreach (var c in LogicalChildrenInternal.ToList())
                if (c is VisualElement ve) ve.SendUnloaded();
        }

        protected override void OnParentSet()
        {
            base.OnParentSet();
            ApplyImplicitStyle();
            if (Parent is VisualElement { IsLoaded: true }) SendLoaded();
        }

        private void ApplyImplicitStyle()
        {
            if (IsSet(StyleProperty) && _implicitStyle == null) return;
            for (var t = GetType(); t != null && t != typeof(Element); t = t.BaseType)
            {
                if (TryFindResource(t.FullName!, out var v) && v is Style s && (s.ApplyToDerivedTypes || t == GetType()))
                {
                    if (ReferenceEquals(s, _implicitStyle)) return;
                    _implicitStyle?.Unapply(this);
                    _implicitStyle = s;
                    s.Apply(this);
                    return;
                }
            }
        }

        private void OnStyleChanged(Style? oldStyle, Style? newStyle)
        {
            oldStyle?.Unapply(this);
            if (newStyle != null && _implicitStyle != null) { _implicitStyle.Unapply(this); _implicitStyle = null; }
            newStyle?.Apply(this);
        }
    }

    [TypeConverter(typeof(LayoutOptionsConverter))]
    public readonly struct LayoutOptions : IEquatable<LayoutOptions>
    {
        public LayoutAlignment Alignment { get; }
        public bool Expands { get; }
        public LayoutOptions(LayoutAlignment alignment, bool expands) { Alignment = alignment; Expands = expands; }
        public static readonly LayoutOptions Start = new(LayoutAlignment.Start, false);
        public static readonly LayoutOptions Center = new(LayoutAlignment.Center, false);
        public static readonly LayoutOptions End = new(LayoutAlignment.End, false);
        public static readonly LayoutOptions Fill = new(LayoutAlignment.Fill, false);
        public static readonly LayoutOptions StartAndExpand = new(LayoutAlignment.Start, true);
        public static readonly LayoutOptions CenterAndExpand = new(LayoutAlignment.Center, true);
        public static readonly LayoutOptions EndAndExpand = new(LayoutAlignment.End, true);
        public static readonly LayoutOptions FillAndExpand = new(LayoutAlignment.Fill, true);
        public bool Equals(LayoutOptions o) => Alignment == o.Alignment && Expands == o.Expands;
        public override bool Equals(object? obj) => obj is LayoutOptions l && Equals(l);
        public override int GetHashCode() => HashCode.Combine(Alignment, Expands);
        public override string ToString() => Alignment + (Expands ? "AndExpand" : "");
    }

    public enum LayoutAlignment { Start, Center, End, Fill }

    public class LayoutOptionsConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext? c, Type t) => t == typeof(string);
        public override object? ConvertFrom(ITypeDescriptorContext? c, CultureInfo? culture, object value)
        {
            var s = ((string)value).Trim();
            if (s.StartsWith("LayoutOptions.")) s = s[14..];
            var f = typeof(LayoutOptions).GetField(s, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.IgnoreCase);
            return f != null ? f.GetValue(null) : throw new FormatException($"Cannot convert \"{value}\" into LayoutOptions");
        }
    }

    /// <summary>A view: alignment options, margin and gesture recognizers.</summary>
    public class View : VisualElement, IView
    {
        public static readonly BindableProperty HorizontalOptionsProperty = BindableProperty.Create(nameof(HorizontalOptions), typeof(LayoutOptions), typeof(View), LayoutOptions.Fill);
        public static readonly BindableProperty VerticalOptionsProperty = BindableProperty.Create(nameof(VerticalOptions), typeof(LayoutOptions), typeof(View), LayoutOptions.Fill);
        public static readonly BindableProperty MarginProperty = BindableProperty.Create(nameof(Margin), typeof(Thickness), typeof(View), default(Thickness));

        public View()
        {
            var g = new ObservableCollection<IGestureRecognizer>();
            g.CollectionChanged += (s, e) =>
            {
                if (e.OldItems != null) foreach (var r in e.OldItems.OfType<Element>()) RemoveLogicalChild(r);
                if (e.NewItems != null) foreach (var r in e.NewItems.OfType<Element>()) AddLogicalChild(r);
            };
            GestureRecognizers = g;
        }

        public LayoutOptions HorizontalOptions { get => (LayoutOptions)GetValue(HorizontalOptionsProperty)!; set => SetValue(HorizontalOptionsProperty, value); }
        public LayoutOptions VerticalOptions { get => (LayoutOptions)GetValue(VerticalOptionsProperty)!; set => SetValue(VerticalOptionsProperty, value); }
        public Thickness Margin { get => (Thickness)GetValue(MarginProperty)!; set => SetValue(MarginProperty, value); }
        public IList<IGestureRecognizer> GestureRecognizers { get; }
    }

    /// <summary>Animations complete at once: the final value is set and the task returns true.</summary>
    public static class ViewExtensions
    {
        public static Task<bool> FadeTo(this VisualElement view, double opacity, uint length = 250, Easing? easing = null) { view.Opacity = opacity; return Task.FromResult(true); }
        public static Task<bool> ScaleTo(this VisualElement view, double scale, uint length = 250, Easing? easing = null) { view.Scale = scale; return Task.FromResult(true); }
        public static Task<bool> RelScaleTo(this VisualElement view, double dscale, uint length = 250, Easing? easing = null) { view.Scale += dscale; return Task.FromResult(true); }
        public static Task<bool> RotateTo(this VisualElement view, double rotation, uint length = 250, Easing? easing = null) { view.Rotation = rotation; return Task.FromResult(true); }
        public static Task<bool> RelRotateTo(this VisualElement view, double drotation, uint length = 250, Easing? easing = null) { view.Rotation += drotation; return Task.FromResult(true); }
        public static Task<bool> TranslateTo(this VisualElement view, double x, double y, uint length = 250, Easing? easing = null) { view.TranslationX = x; view.TranslationY = y; return Task.FromResult(true); }
        public static void CancelAnimations(this VisualElement view) { }
    }

    public interface IAttachedObject
    {
        void AttachTo(BindableObject bindable);
        void DetachFrom(BindableObject bindable);
    }

    public abstract class Behavior : BindableObject, IAttachedObject
    {
        protected Behavior() : this(typeof(BindableObject)) { }
        internal Behavior(Type associatedType) { AssociatedType = associatedType; }
        protected Type AssociatedType { get; }
        /// <summary>
        /// No check against AssociatedType is made here. MAUI throws InvalidOperationException when
        /// the bindable is not an instance of that type, while here Behavior&lt;T&gt; fails with
        /// InvalidCastException at its cast.
        /// </summary>
        void IAttachedObject.AttachTo(BindableObject bindable) => OnAttachedTo(bindable);
        void IAttachedObject.DetachFrom(BindableObject bindable) => OnDetachingFrom(bindable);
        protected virtual void OnAttachedTo(BindableObject bindable) { }
        protected virtual void OnDetachingFrom(BindableObject bindable) { }
    }

    public abstract class Behavior<T> : Behavior where T : BindableObject
    {
        protected Behavior() : base(typeof(T)) { }
        protected override void OnAttachedTo(BindableObject bindable) { base.OnAttachedTo(bindable); OnAttachedTo((T)bindable); }
        protected override void OnDetachingFrom(BindableObject bindable) { OnDetachingFrom((T)bindable); base.OnDetachingFrom(bindable); }
        protected virtual void OnAttachedTo(T bindable) { }
        protected virtual void OnDetachingFrom(T bindable) { }
    }
}
