// Stand-in for .NET MAUI (Microsoft.Maui.Controls): gestures, commands, MessagingCenter, DependencyService and platform-specific no-ops. No drawing or layout; written for TalvoDex.Mobile.
using System.Windows.Input;
using Microsoft.Maui.Graphics;

namespace Microsoft.Maui.Controls
{
    public interface IGestureRecognizer { }

    public class GestureRecognizer : Element, IGestureRecognizer { }

    public class TappedEventArgs : EventArgs
    {
        public TappedEventArgs(object? parameter) { Parameter = parameter; }
        public object? Parameter { get; }
        /// <summary>
        /// Buttons is fixed at Primary in this stub, unlike MAUI, which reports the buttons that
        /// made the tap, and GetPosition below always gives null, where MAUI gives the touch
        /// position when the platform supplies one.
        /// </summary>
        public ButtonsMask Buttons => ButtonsMask.Primary;
        public Point? GetPosition(Element? relativeTo) => null;
    }

    [Flags] public enum ButtonsMask { Primary = 1, Secondary = 2 }

    public sealed class TapGestureRecognizer : GestureRecognizer
    {
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(TapGestureRecognizer), null);
        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(TapGestureRecognizer), null);
        public static readonly BindableProperty NumberOfTapsRequiredProperty = BindableProperty.Create(nameof(NumberOfTapsRequired), typeof(int), typeof(TapGestureRecognizer), 1);
        public ICommand? Command { get => (ICommand?)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
        public object? CommandParameter { get => GetValue(CommandParameterProperty); set => SetValue(CommandParameterProperty, value); }
        /// <summary>
        /// NumberOfTapsRequired is stored but never read in this stub: each SendTapped call fires
        /// Tapped and the command at once, while MAUI waits for that many taps.
        /// </summary>
        public int NumberOfTapsRequired { get => (int)GetValue(NumberOfTapsRequiredProperty)!; set => SetValue(NumberOfTapsRequiredProperty, value); }
        public ButtonsMask Buttons { get; set; } = ButtonsMask.Primary;
        public event EventHandler<TappedEventArgs>? Tapped;

        /// <summary>Host hook: fires the tap on the view this recognizer belongs to (Tapped with the view as sender, then the command).</summary>
        public void SendTapped(View? sender = null)
        {
            object s = sender ?? (object?)Parent ?? this;
            Tapped?.Invoke(s, new TappedEventArgs(CommandParameter));
            if (Command?.CanExecute(CommandParameter) == true) Command.Execute(CommandParameter);
        }
    }

    public sealed class PanGestureRecognizer : GestureRecognizer
    {
        public int TouchPoints { get; set; } = 1;
        public event EventHandler<PanUpdatedEventArgs>? PanUpdated;
        /// <summary>
        /// The gesture id is always 0 and TouchPoints is ignored in this stub, unlike MAUI, where
        /// the platform supplies the id and the number of fingers limits the gesture.
        /// </summary>
        public void SendPan(GestureStatus status, double totalX, double totalY) => PanUpdated?.Invoke(Parent ?? (object)this, new PanUpdatedEventArgs(status, 0, totalX, totalY));
    }

    public class PanUpdatedEventArgs : EventArgs
    {
        public PanUpdatedEventArgs(GestureStatus type, int gestureId, double totalx = 0, double totaly = 0) { StatusType = type; GestureId = gestureId; TotalX = totalx; TotalY = totaly; }
        public GestureStatus StatusType { get; }
        public int GestureId { get; }
        public double TotalX { get; }
        public double TotalY { get; }
    }

    public sealed class PinchGestureRecognizer : GestureRecognizer
    {
        public event EventHandler<PinchGestureUpdatedEventArgs>? PinchUpdated;
        public void SendPinch(GestureStatus status, double scale, Point origin) => PinchUpdated?.Invoke(Parent ?? (object)this, new PinchGestureUpdatedEventArgs(status, scale, origin));
    }

    public class PinchGestureUpdatedEventArgs : EventArgs
    {
        public PinchGestureUpdatedEventArgs(GestureStatus status, double scale, Point origin) { Status = status; Scale = scale; ScaleOrigin = origin; }
        public GestureStatus Status { get; }
        public double Scale { get; } = 1;
        public Point ScaleOrigin { get; }
    }

    public class Command : ICommand
    {
        private readonly Action<object?> _execute;
        private readonly Func<object?, bool>? _canExecute;

        public Command(Action<object?> execute) { _execute = execute ?? throw new ArgumentNullException(nameof(execute)); }
        public Command(Action execute) : this(_ => execute()) { if (execute == null) throw new ArgumentNullException(nameof(execute)); }
        /// <summary>
        /// A null canExecute is stored without a check in this stub, so CanExecute then always
        /// returns true, whereas MAUI throws ArgumentNullException.
        /// </summary>
        public Command(Action<object?> execute, Func<object?, bool> canExecute) : this(execute) { _canExecute = canExecute; }
        public Command(Action execute, Func<bool> canExecute) : this(_ => execute(), _ => canExecute()) { }

        public event EventHandler? CanExecuteChanged;
        public bool CanExecute(object? parameter) => _canExecute?.Invoke(parameter) ?? true;
        public void Execute(object? parameter) => _execute(parameter);
        public void ChangeCanExecute() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);
    }

    public sealed class Command<T> : Command
    {
        /// <summary>
        /// A null execute is not caught here but only fails when the command runs, unlike MAUI's
        /// Command&lt;T&gt;, which throws ArgumentNullException in the constructor.
        /// </summary>
        public Command(Action<T> execute) : base(o => { if (IsValid(o)) execute((T)o!); }) { }
        public Command(Action<T> execute, Func<T, bool> canExecute) : base(o => { if (IsValid(o)) execute((T)o!); }, o => IsValid(o) && canExecute((T)o!)) { }

        private static bool IsValid(object? o)
        {
            if (o == null) return !typeof(T).IsValueType || Nullable.GetUnderlyingType(typeof(T)) != null;
            return o is T;
        }
    }

    public interface IMessagingCenter
    {
        void Send<TSender, TArgs>(TSender sender, string message, TArgs args) where TSender : class;
        void Send<TSender>(TSender sender, string message) where TSender : class;
        void Subscribe<TSender, TArgs>(object subscriber, string message, Action<TSender, TArgs> callback, TSender? source = null) where TSender : class;
        void Subscribe<TSender>(object subscriber, string message, Action<TSender> callback, TSender? source = null) where TSender : class;
        void Unsubscribe<TSender, TArgs>(object subscriber, string message) where TSender : class;
        void Unsubscribe<TSender>(object subscriber, string message) where TSender : class;
    }

    /// <summary>Publish/subscribe by message name, sender type and argument type (subscribers held weakly).</summary>
    public class MessagingCenter : IMessagingCenter
    {
        public static IMessagingCenter Instance { get; } = new MessagingCenter();

        private sealed record Sub(WeakReference Subscriber, Delegate Callback, object? Source);
        private readonly Dictionary<(string Message, Type Sender, Type? Args), List<Sub>> _subs = new();

        public static void Send<TSender, TArgs>(TSender sender, string message, TArgs args) where TSender : class => Instance.Send(sender, message, args);
        public static void Send<TSender>(TSender sender, string message) where TSender : class => Instance.Send(sender, message);
        public static void Subscribe<TSender, TArgs>(object subscriber, string message, Action<TSender, TArgs> callback, TSender? source = null) where TSender : class => Instance.Subscribe(subscriber, message, callback, source);
        public static void Subscribe<TSender>(object subscriber, string message, Action<TSender> callback, TSender? source = null) where TSender : class => Instance.Subscribe(subscriber, message, callback, source);
        public static void Unsubscribe<TSender, TArgs>(object subscriber, string message) where TSender : class => Instance.Unsubscribe<TSender, TArgs>(subscriber, message);
        public static void Unsubscribe<TSender>(object subscriber, string message) where TSender : class => Instance.Unsubscribe<TSender>(subscriber, message);

        void IMessagingCenter.Send<TSender, TArgs>(TSender sender, string message, TArgs args) => Raise((message, typeof(TSender), typeof(TArgs)), sender, d => ((Action<TSender, TArgs>)d)(sender, args));
        void IMessagingCenter.Send<TSender>(TSender sender, string message) => Raise((message, typeof(TSender), null), sender, d => ((Action<TSender>)d)(sender));
        void IMessagingCenter.Subscribe<TSender, TArgs>(object subscriber, string message, Action<TSender, TArgs> callback, TSender? source) where TSender : class => Add((message, typeof(TSender), typeof(TArgs)), subscriber, callback, source);
        void IMessagingCenter.Subscribe<TSender>(object subscriber, string message, Action<TSender> callback, TSender? source) where TSender : class => Add((message, typeof(TSender), null), subscriber, callback, source);
        void IMessagingCenter.Unsubscribe<TSender, TArgs>(object subscriber, string message) => Remove((message, typeof(TSender), typeof(TArgs)), subscriber);
        void IMessagingCenter.Unsubscribe<TSender>(object subscriber, string message) => Remove((message, typeof(TSender), null), subscriber);

        private void Add((string, Type, Type?) key, object subscriber, Delegate callback, object? source)
        {
            lock (_subs)
            {
                if (!_subs.TryGetValue(key, out var list)) _subs[key] = list = new();
                list.Add(new Sub(new WeakReference(subscriber), callback, source));
            }
        }

        private void Remove((string, Type, Type?) key, object subscriber)
        {
            lock (_subs) if (_subs.TryGetValue(key, out var list)) list.RemoveAll(s => !s.Subscriber.IsAlive || ReferenceEquals(s.Subscriber.Target, subscriber));
        }

        private void Raise((string Message, Type Sender, Type? Args) key, object sender, Action<Delegate> invoke)
        {
            List<Sub> targets;
            lock (_subs)
            {
                // Subscriptions made for a base class or interface of the sender type also match
                // in this stub, while MAUI delivers only to subscriptions for the exact sender
                // type.
                targets = _subs.Where(kv => kv.Key.Message == key.Message && kv.Key.Args == key.Args && kv.Key.Sender.IsAssignableFrom(key.Sender))
                    .SelectMany(kv => kv.Value).Where(s => s.Subscriber.IsAlive).ToList();
            }
            foreach (var s in targets)
                if (s.Source == null || ReferenceEquals(s.Source, sender)) invoke(s.Callback);
        }
    }

    public enum DependencyFetchTarget { GlobalInstance, NewInstance }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class DependencyAttribute : Attribute
    {
        public DependencyAttribute(Type implementorType) { Implementor = implementorType; }
        internal Type Implementor { get; }
    }

    /// <summary>Service locator: Register / RegisterSingleton, and [assembly: Dependency(typeof(X))] in loaded assemblies.</summary>
    public static class DependencyService
    {
        private static readonly Dictionary<Type, Type> _types = new();
        private static readonly Dictionary<Type, object> _singletons = new();

        public static void Register<T>() where T : class => Register<T, T>();
        public static void Register<TInterface, TImplementation>() where TInterface : class where TImplementation : class, TInterface { lock (_types) _types[typeof(TInterface)] = typeof(TImplementation); }
        public static void RegisterSingleton<T>(T instance) where T : class { lock (_types) _singletons[typeof(T)] = instance; }

        public static T? Get<T>(DependencyFetchTarget fetchTarget = DependencyFetchTarget.GlobalInstance) where T : class
        {
            lock (_types)
            {
                if (fetchTarget == DependencyFetchTarget.GlobalInstance && _singletons.TryGetValue(typeof(T), out var s)) return (T)s;
                var impl = FindImplementation(typeof(T));
                if (impl == null) return null;
                var o = (T)Activator.CreateInstance(impl)!;
                if (fetchTarget == DependencyFetchTarget.GlobalInstance) _singletons[typeof(T)] = o;
                return o;
            }
        }

        public static T? Resolve<T>(DependencyFetchTarget fallbackFetchTarget = DependencyFetchTarget.GlobalInstance) where T : class => Get<T>(fallbackFetchTarget);

        private static Type? FindImplementation(Type t)
        {
            if (_types.TryGetValue(t, out var impl)) return impl;
            foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
                foreach (var d in a.GetCustomAttributes(typeof(DependencyAttribute), false).Cast<DependencyAttribute>())
                    if (t.IsAssignableFrom(d.Implementor)) return _types[t] = d.Implementor;
            // With nothing registered or attributed, a concrete requested type is created itself
            // in this stub, whereas MAUI returns null.
            return t.IsInterface || t.IsAbstract ? null : t;
        }
    }
}

namespace Microsoft.Maui.Controls.PlatformConfiguration
{
    public sealed class iOS { }
    public sealed class Android { }
}

namespace Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific
{
    /// <summary>iOS page options: kept as attached values, no effect.</summary>
    public static class Page
    {
        public static readonly BindableProperty UseSafeAreaProperty = BindableProperty.CreateAttached("UseSafeArea", typeof(bool), typeof(Page), false);
        public static bool GetUseSafeArea(BindableObject b) => (bool)b.GetValue(UseSafeAreaProperty)!;
        public static void SetUseSafeArea(BindableObject b, bool value) => b.SetValue(UseSafeAreaProperty, value);
    }
}

namespace Microsoft.Maui.Controls.PlatformConfiguration.AndroidSpecific
{
    public enum ToolbarPlacement { Default, Top, Bottom }

    /// <summary>Android tabbed page options: kept as attached values, no effect.</summary>
    public static class TabbedPage
    {
        public static readonly BindableProperty IsSmoothScrollEnabledProperty = BindableProperty.CreateAttached("IsSmoothScrollEnabled", typeof(bool), typeof(TabbedPage), true);
        public static readonly BindableProperty IsSwipePagingEnabledProperty = BindableProperty.CreateAttached("IsSwipePagingEnabled", typeof(bool), typeof(TabbedPage), true);
        public static readonly BindableProperty ToolbarPlacementProperty = BindableProperty.CreateAttached("ToolbarPlacement", typeof(ToolbarPlacement), typeof(TabbedPage), ToolbarPlacement.Top);
        public static void SetIsSmoothScrollEnabled(BindableObject b, bool v) => b.SetValue(IsSmoothScrollEnabledProperty, v);
        public static void SetIsSwipePagingEnabled(BindableObject b, bool v) => b.SetValue(IsSwipePagingEnabledProperty, v);
        public static void SetToolbarPlacement(BindableObject b, ToolbarPlacement v) => b.SetValue(ToolbarPlacementProperty, v);
    }
}

namespace Microsoft.Maui.Controls.PlatformConfiguration.AndroidSpecific.AppCompat
{
    public static class NavigationPage
    {
        public static readonly BindableProperty BarHeightProperty = BindableProperty.CreateAttached("BarHeight", typeof(int), typeof(NavigationPage), -1);
        public static void SetBarHeight(BindableObject b, int value) => b.SetValue(BarHeightProperty, value);
    }
}
