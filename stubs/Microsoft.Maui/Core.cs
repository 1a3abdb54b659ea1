// Stand-in for .NET MAUI (Microsoft.Maui core types): value types, enums, handlers and dispatching. No drawing or layout; written for TalvoDex.Mobile.
using System.ComponentModel;
using System.Globalization;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace Microsoft.Maui
{
    /// <summary>Marker for views (what layouts hold).</summary>
    public interface IView { }

    [TypeConverter(typeof(ThicknessTypeConverter))]
    public readonly struct Thickness : IEquatable<Thickness>
    {
        public double Left { get; }
        public double Top { get; }
        public double Right { get; }
        public double Bottom { get; }
        public Thickness(double uniformSize) : this(uniformSize, uniformSize, uniformSize, uniformSize) { }
        public Thickness(double horizontalSize, double verticalSize) : this(horizontalSize, verticalSize, horizontalSize, verticalSize) { }
        public Thickness(double left, double top, double right, double bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
        public double HorizontalThickness => Left + Right;
        public double VerticalThickness => Top + Bottom;
        public static Thickness Zero => default;
        public bool Equals(Thickness o) => Left == o.Left && Top == o.Top && Right == o.Right && Bottom == o.Bottom;
        public override bool Equals(object? obj) => obj is Thickness t && Equals(t);
        public override int GetHashCode() => HashCode.Combine(Left, Top, Right, Bottom);
        public static bool operator ==(Thickness a, Thickness b) => a.Equals(b);
        public static bool operator !=(Thickness a, Thickness b) => !a.Equals(b);
        public static implicit operator Thickness(double uniformSize) => new(uniformSize);
        public override string ToString() => $"{Left},{Top},{Right},{Bottom}";

        public static Thickness Parse(string s)
        {
            var p = s.Split(',', StringSplitOptions.TrimEntries).Select(x => double.Parse(x, CultureInfo.InvariantCulture)).ToArray();
            return p.Length switch
            {
                1 => new Thickness(p[0]),
                2 => new Thickness(p[0], p[1]),
                4 => new Thickness(p[0], p[1], p[2], p[3]),
                _ => throw new FormatException($"Cannot convert \"{s}\" into Thickness")
            };
        }
    }

    public class ThicknessTypeConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext? c, Type t) => t == typeof(string);
        public override object? ConvertFrom(ITypeDescriptorContext? c, CultureInfo? culture, object value) => Thickness.Parse((string)value);
    }

    [TypeConverter(typeof(CornerRadiusTypeConverter))]
    public readonly struct CornerRadius : IEquatable<CornerRadius>
    {
        public double TopLeft { get; }
        public double TopRight { get; }
        public double BottomLeft { get; }
        public double BottomRight { get; }
        public CornerRadius(double uniformRadius) : this(uniformRadius, uniformRadius, uniformRadius, uniformRadius) { }
        public CornerRadius(double topLeft, double topRight, double bottomLeft, double bottomRight) { TopLeft = topLeft; TopRight = topRight; BottomLeft = bottomLeft; BottomRight = bottomRight; }
        public static implicit operator CornerRadius(double uniformRadius) => new(uniformRadius);
        public bool Equals(CornerRadius o) => TopLeft == o.TopLeft && TopRight == o.TopRight && BottomLeft == o.BottomLeft && BottomRight == o.BottomRight;
        public override bool Equals(object? obj) => obj is CornerRadius c && Equals(c);
        public override int GetHashCode() => HashCode.Combine(TopLeft, TopRight, BottomLeft, BottomRight);
        public static bool operator ==(CornerRadius a, CornerRadius b) => a.Equals(b);
        public static bool operator !=(CornerRadius a, CornerRadius b) => !a.Equals(b);
        public override string ToString() => $"{TopLeft},{TopRight},{BottomLeft},{BottomRight}";
    }

    public class CornerRadiusTypeConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext? c, Type t) => t == typeof(string);
        public override object? ConvertFrom(ITypeDescriptorContext? c, CultureInfo? culture, object value)
        {
            var p = ((string)value).Split(',', StringSplitOptions.TrimEntries).Select(x => double.Parse(x, CultureInfo.InvariantCulture)).ToArray();
            return p.Length == 4 ? new CornerRadius(p[0], p[1], p[2], p[3]) : new CornerRadius(p[0]);
        }
    }

    public enum GridUnitType { Absolute, Star, Auto }

    [TypeConverter(typeof(GridLengthTypeConverter))]
    public readonly struct GridLength : IEquatable<GridLength>
    {
        public static readonly GridLength Auto = new(1, GridUnitType.Auto);
        public static readonly GridLength Star = new(1, GridUnitType.Star);
        public double Value { get; }
        public GridUnitType GridUnitType { get; }
        public GridLength(double value) : this(value, GridUnitType.Absolute) { }
        public GridLength(double value, GridUnitType type) { Value = value; GridUnitType = type; }
        public bool IsAbsolute => GridUnitType == GridUnitType.Absolute;
        public bool IsAuto => GridUnitType == GridUnitType.Auto;
        public bool IsStar => GridUnitType == GridUnitType.Star;
        public static implicit operator GridLength(double absoluteValue) => new(absoluteValue);
        public bool Equals(GridLength o) => Value == o.Value && GridUnitType == o.GridUnitType;
        public override bool Equals(object? obj) => obj is GridLength g && Equals(g);
        public override int GetHashCode() => HashCode.Combine(Value, GridUnitType);
        public static bool operator ==(GridLength a, GridLength b) => a.Equals(b);
        public static bool operator !=(GridLength a, GridLength b) => !a.Equals(b);
        public override string ToString() => IsAuto ? "Auto" : IsStar ? $"{Value.ToString(CultureInfo.InvariantCulture)}*" : Value.ToString(CultureInfo.InvariantCulture);

        public static GridLength Parse(string s)
        {
            s = s.Trim();
            if (s.Equals("auto", StringComparison.OrdinalIgnoreCase)) return Auto;
            if (s.EndsWith('*'))
            {
                var n = s[..^1].Trim();
                return new GridLength(n.Length == 0 ? 1 : double.Parse(n, CultureInfo.InvariantCulture), GridUnitType.Star);
            }
            return new GridLength(double.Parse(s, CultureInfo.InvariantCulture));
        }
    }

    public class GridLengthTypeConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext? c, Type t) => t == typeof(string);
        public override object? ConvertFrom(ITypeDescriptorContext? c, CultureInfo? culture, object value) => GridLength.Parse((string)value);
    }

    public enum TextAlignment { Start, Center, End, Justify }
    public enum Aspect { AspectFit, AspectFill, Fill, Center }
    public enum LineBreakMode { NoWrap, WordWrap, CharacterWrap, HeadTruncation, TailTruncation, MiddleTruncation }
    public enum ScrollBarVisibility { Default, Always, Never }
    public enum WebNavigationResult { Success, Cancel, Timeout, Failure }
    public enum FlowDirection { MatchParent, LeftToRight, RightToLeft }

    [Flags]
    [TypeConverter(typeof(TextDecorationConverter))]
    public enum TextDecorations { None = 0, Underline = 1, Strikethrough = 2 }

    public class TextDecorationConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext? c, Type t) => t == typeof(string);
        public override object? ConvertFrom(ITypeDescriptorContext? c, CultureInfo? culture, object value)
        {
            var r = TextDecorations.None;
            foreach (var part in ((string)value).Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries))
                r |= Enum.Parse<TextDecorations>(part.Trim(), true);
            return r;
        }
    }

    [TypeConverter(typeof(KeyboardTypeConverter))]
    public class Keyboard
    {
        private readonly string _name;
        private Keyboard(string name) { _name = name; }
        public static Keyboard Default { get; } = new("Default");
        public static Keyboard Plain { get; } = new("Plain");
        public static Keyboard Chat { get; } = new("Chat");
        public static Keyboard Email { get; } = new("Email");
        public static Keyboard Numeric { get; } = new("Numeric");
        public static Keyboard Telephone { get; } = new("Telephone");
        public static Keyboard Text { get; } = new("Text");
        public static Keyboard Url { get; } = new("Url");
        public override string ToString() => _name;
        internal static Keyboard Parse(string s) => s.Trim().ToLowerInvariant() switch
        {
            "plain" => Plain, "chat" => Chat, "email" => Email, "numeric" => Numeric,
            "telephone" => Telephone, "text" => Text, "url" => Url, _ => Default
        };
    }

    public class KeyboardTypeConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext? c, Type t) => t == typeof(string);
        public override object? ConvertFrom(ITypeDescriptorContext? c, CultureInfo? culture, object value) => Keyboard.Parse((string)value);
    }

    /// <summary>Easing curves; animations here complete at once, so these are names only.</summary>
    public class Easing
    {
        private readonly Func<double, double> _f;
        public Easing(Func<double, double> easingFunc) { _f = easingFunc; }
        public double Ease(double v) => _f(v);
        public static readonly Easing Linear = new(x => x);
        public static readonly Easing CubicInOut = new(x => x < 0.5 ? 4 * x * x * x : 1 - Math.Pow(-2 * x + 2, 3) / 2);
        public static readonly Easing CubicIn = new(x => x * x * x);
        public static readonly Easing CubicOut = new(x => 1 - Math.Pow(1 - x, 3));
        public static readonly Easing SinInOut = new(x => -(Math.Cos(Math.PI * x) - 1) / 2);
        /// <summary>
        /// SpringOut is a plain linear curve in this stub, whereas the MAUI curve overshoots and
        /// then settles like a spring.
        /// </summary>
        public static readonly Easing SpringOut = new(x => x);
    }

    public readonly struct Font
    {
        public double Size { get; }
        public string? Family { get; }
        private Font(string? family, double size) { Family = family; Size = size; }
        public static Font SystemFontOfSize(double size) => new(null, size);
        public static Font OfSize(string? name, double size) => new(name, size);
        public static Font Default => default;
    }

    public interface IElementHandler
    {
        void DisconnectHandler();
        object? PlatformView { get; }
        object? VirtualView { get; }
    }

    /// <summary>Property mapper: mappings are kept but never run (no platform views here).</summary>
    public interface IPropertyMapper<out TVirtualView, out THandler> { }

    public class PropertyMapper<TVirtualView, THandler> : IPropertyMapper<TVirtualView, THandler>
    {
        private readonly Dictionary<string, Action<THandler, TVirtualView>> _map = new();
        /// <summary>
        /// AppendToMapping and PrependToMapping both overwrite any mapping already stored under the
        /// same key in this stub, whereas MAUI chains the new action to run after or before the
        /// existing one.
        /// </summary>
        public void AppendToMapping(string key, Action<THandler, TVirtualView> method) => _map[key] = method;
        public void PrependToMapping(string key, Action<THandler, TVirtualView> method) => _map[key] = method;
        /// <summary>
        /// ModifyMapping ignores its arguments here; MAUI replaces the mapping with one that is
        /// handed the previous action.
        /// </summary>
        public void ModifyMapping(string key, Action<THandler, TVirtualView, Action<IElementHandler, object>?> method) { }
    }

}

namespace Microsoft.Maui.Handlers
{
    using Microsoft.Maui;

    public abstract class ViewHandlerStub : IElementHandler
    {
        /// <summary>
        /// PlatformView is always null and DisconnectHandler does nothing in this stub, since no
        /// native view is ever created.
        /// </summary>
        public object? PlatformView => null;
        public object? VirtualView { get; internal set; }
        public void DisconnectHandler() { }
    }

    public class EntryHandler : ViewHandlerStub
    {
        public static PropertyMapper<Entry, EntryHandler> Mapper { get; } = new();
    }

    public class PickerHandler : ViewHandlerStub
    {
        public static PropertyMapper<Picker, PickerHandler> Mapper { get; } = new();
    }

    public class SearchBarHandler : ViewHandlerStub
    {
        public static PropertyMapper<SearchBar, SearchBarHandler> Mapper { get; } = new();
    }
}

namespace Microsoft.Maui.Dispatching
{
    public interface IDispatcher
    {
        bool IsDispatchRequired { get; }
        bool Dispatch(Action action);
        bool DispatchDelayed(TimeSpan delay, Action action);
        IDispatcherTimer CreateTimer();
    }

    public interface IDispatcherTimer
    {
        TimeSpan Interval { get; set; }
        bool IsRepeating { get; set; }
        bool IsRunning { get; }
        event EventHandler? Tick;
        void Start();
        void Stop();
    }

    /// <summary>One dispatcher for the whole process: work runs inline; timers tick on thread-pool threads.</summary>
    public sealed class Dispatcher : IDispatcher
    {
        public static IDispatcher Current { get; } = new Dispatcher();
        /// <summary>
        /// Every thread gets the same instance here, while MAUI returns null on a thread that has
        /// no dispatcher.
        /// </summary>
        public static IDispatcher? GetForCurrentThread() => Current;
        /// <summary>
        /// IsDispatchRequired is always false here, so callers that check it run their work on the
        /// calling thread instead of marshalling it to the UI thread as they would in MAUI.
        /// </summary>
        public bool IsDispatchRequired => false;
        public bool Dispatch(Action action) { action(); return true; }
        public bool DispatchDelayed(TimeSpan delay, Action action)
        {
            // The delayed action runs on a thread-pool thread here, whereas MAUI runs it on the
            // dispatcher's thread; the result is true even if the action later throws.
            _ = Task.Delay(delay).ContinueWith(_ => action(), TaskScheduler.Default);
            return true;
        }
        public IDispatcherTimer CreateTimer() => new DispatcherTimer();

        private sealed class DispatcherTimer : IDispatcherTimer
        {
            private Timer? _timer;
            public TimeSpan Interval { get; set; } = TimeSpan.FromSeconds(1);
            public bool IsRepeating { get; set; } = true;
            public bool IsRunning => _timer != null;
            public event EventHandler? Tick;
            public void Start()
            {
                Stop();
                var period = IsRepeating ? Interval : Timeout.InfiniteTimeSpan;
                _timer = new Timer(_ =>
                {
                    if (!IsRepeating) Stop();
                    Tick?.Invoke(this, EventArgs.Empty);
                }, null, Interval, period);
            }
            public void Stop() { _timer?.Dispose(); _timer = null; }
        }
    }

    public static class DispatcherExtensions
    {
        /// <summary>
        /// These overloads run the work synchronously on the caller. An exception from the Action
        /// or Func&lt;T&gt; overload is thrown straight out of the call instead of coming back as a
        /// faulted task, unlike MAUI, which queues the work through Dispatch and reports failures
        /// through the task.
        /// </summary>
        public static Task DispatchAsync(this IDispatcher d, Action action) { action(); return Task.CompletedTask; }
        public static Task<T> DispatchAsync<T>(this IDispatcher d, Func<T> func) => Task.FromResult(func());
        public static Task DispatchAsync(this IDispatcher d, Func<Task> func) => func();
        public static Task<T> DispatchAsync<T>(this IDispatcher d, Func<Task<T>> func) => func();
        public static void StartTimer(this IDispatcher d, TimeSpan interval, Func<bool> callback)
        {
            var t = d.CreateTimer();
            t.Interval = interval;
            t.Tick += (s, e) => { if (!callback()) t.Stop(); };
            t.Start();
        }
    }
}
