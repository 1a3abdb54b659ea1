// Stand-in for .NET MAUI XAML support (Microsoft.Maui.Controls.Xaml): attributes, markup-extension interfaces, service provider and value conversion. No drawing or layout; written for TalvoDex.Mobile.
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using Microsoft.Maui.Graphics;

namespace Microsoft.Maui.Controls
{
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public sealed class ContentPropertyAttribute : Attribute
    {
        public ContentPropertyAttribute(string name) { Name = name; }
        public string Name { get; }
    }
}

namespace Microsoft.Maui.Controls
{
    /// <summary>Maps a XAML namespace URI to a CLR namespace of an assembly (read by the XAML loader and the generator).</summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class XmlnsDefinitionAttribute : Attribute
    {
        public XmlnsDefinitionAttribute(string xmlNamespace, string target) { XmlNamespace = xmlNamespace; Target = target; }
        public string XmlNamespace { get; }
        public string Target { get; }
        public string? AssemblyName { get; set; }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class XmlnsPrefixAttribute : Attribute
    {
        public XmlnsPrefixAttribute(string xmlNamespace, string prefix) { XmlNamespace = xmlNamespace; Prefix = prefix; }
        public string XmlNamespace { get; }
        public string Prefix { get; }
    }
}

namespace Microsoft.Maui.Controls.Xaml
{
    [Flags]
    public enum XamlCompilationOptions { Skip = 1 << 0, Compile = 1 << 1 }

    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Module | AttributeTargets.Class, Inherited = false)]
    public sealed class XamlCompilationAttribute : Attribute
    {
        public XamlCompilationAttribute(XamlCompilationOptions xamlCompilationOptions) { XamlCompilationOptions = xamlCompilationOptions; }
        public XamlCompilationOptions XamlCompilationOptions { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class XamlFilePathAttribute : Attribute
    {
        public XamlFilePathAttribute([System.Runtime.CompilerServices.CallerFilePath] string filePath = "") { FilePath = filePath; }
        public string FilePath { get; }
    }

    public interface IMarkupExtension
    {
        object? ProvideValue(IServiceProvider serviceProvider);
    }

    public interface IMarkupExtension<out T> : IMarkupExtension
    {
        new T ProvideValue(IServiceProvider serviceProvider);
    }

    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class AcceptEmptyServiceProviderAttribute : Attribute { }

    public interface IProvideValueTarget
    {
        object? TargetObject { get; }
        object? TargetProperty { get; }
    }

    public interface IRootObjectProvider
    {
        object? RootObject { get; }
    }

    public interface IXamlTypeResolver
    {
        Type Resolve(string qualifiedTypeName, IServiceProvider? serviceProvider = null);
        bool TryResolve(string qualifiedTypeName, out Type? type);
    }

    public interface IValueProvider
    {
        object? ProvideValue(IServiceProvider serviceProvider);
    }

    /// <summary>
    /// In this stub the exception carries only a message and an optional inner exception, unlike
    /// the MAUI XamlParseException, which is also built with an IXmlLineInfo so that it can report
    /// the line and position of the failing XAML element.
    /// </summary>
    public class XamlParseException : Exception
    {
        public XamlParseException(string message) : base(message) { }
        public XamlParseException(string message, Exception? innerException) : base(message, innerException) { }
    }

    /// <summary>Converts XAML strings (and other values) to a target type: TypeConverter attributes, enums, primitives, colors and the MAUI value types.</summary>
    public static class ValueConverter
    {
        public static object? Convert(object? value, Type targetType)
            => TryConvert(value, targetType, out var r) ? r : throw new FormatException($"Cannot convert \"{value}\" to {targetType.Name}");

        public static bool TryConvert(object? value, Type targetType, out object? result, MemberInfo? member = null)
        {
            result = null;
            if (value == null) return !targetType.IsValueType || Nullable.GetUnderlyingType(targetType) != null;
            var underlying = Nullable.GetUnderlyingType(targetType) ?? targetType;
            if (underlying.IsInstanceOfType(value)) { result = value; return true; }
            if (underlying == typeof(object)) { result = value; return true; }
            try
            {
                if (value is string s)
                {
                    if (member?.GetCustomAttribute<TypeConverterAttribute>() is { } pa && Type.GetType(pa.ConverterTypeName) is { } pct
                        && Activator.CreateInstance(pct) is TypeConverter ptc)
                    { result = ptc.ConvertFrom(null, CultureInfo.InvariantCulture, s); return true; }
                    return TryFromString(s, underlying, out result);
                }
                if (underlying == typeof(string)) { result = System.Convert.ToString(value, CultureInfo.CurrentCulture); return true; }
                if (underlying.IsEnum)
                {
                    if (value is IConvertible && value.GetType().IsPrimitive) { result = Enum.ToObject(underlying, value); return true; }
                    return TryFromString(value.ToString()!, underlying, out result);
                }
                if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(underlying) && underlying != typeof(DateTime))
                { result = System.Convert.ChangeType(value, underlying, CultureInfo.InvariantCulture); return true; }
                var implicitOp = FindImplicit(value.GetType(), underlying);
                if (implicitOp != null) { result = implicitOp.Invoke(null, new[] { value }); return true; }
                if (underlying == typeof(Brush) && value is Color c) { result = new SolidColorBrush(c); return true; }
                if (underlying == typeof(ImageSource) && value is Uri u) { result = ImageSource.FromUri(u); return true; }
                var tc = TypeDescriptor.GetConverter(underlying);
                if (tc.CanConvertFrom(value.GetType())) { result = tc.ConvertFrom(null, CultureInfo.InvariantCulture, value); return true; }
            }
            catch (Exception e) when (e is FormatException or InvalidCastException or OverflowException or ArgumentException or NotSupportedException)
            {
                return false;
            }
            return false;
        }

        private static MethodInfo? FindImplicit(Type from, Type to)
        {
            foreach (var t in new[] { to, from })
                foreach (var m in t.GetMethods(BindingFlags.Public | BindingFlags.Static))
                    if ((m.Name == "op_Implicit" || m.Name == "op_Explicit") && m.ReturnType == to && m.GetParameters() is { Length: 1 } ps && ps[0].ParameterType.IsAssignableFrom(from))
                        return m;
            return null;
        }

        private static bool TryFromString(string s, Type t, out object? result)
        {
            result = null;
            var inv = CultureInfo.InvariantCulture;
            if (t == typeof(string)) { result = s; return true; }
            var str = s.Trim();
            if (t.IsEnum)
            {
                if (t.IsDefined(typeof(FlagsAttribute), false) && (str.Contains(',') || str.Contains('|')))
                {
                    long acc = 0;
                    foreach (var part in str.Split(new[] { ',', '|' }, StringSplitOptions.RemoveEmptyEntries))
                        acc |= System.Convert.ToInt64(Enum.Parse(t, part.Trim(), true));
                    result = Enum.ToObject(t, acc);
                    return true;
                }
                if (str.Contains('.')) str = str[(str.LastIndexOf('.') + 1)..];
                if (Enum.TryParse(t, str, true, out var ev)) { result = ev; return true; }
                return false;
            }
            if (t == typeof(bool)) { if (bool.TryParse(str, out var b)) { result = b; return true; } return false; }
            if (t == typeof(double))
            {
                if (double.TryParse(str, NumberStyles.Float, inv, out var d)) { result = d; return true; }
                try { result = new FontSizeConverter().ConvertFrom(null, inv, str); return true; } catch (FormatException) { return false; }
            }
            if (t == typeof(float)) { if (float.TryParse(str, NumberStyles.Float, inv, out var f)) { result = f; return true; } return false; }
            if (t == typeof(decimal)) { if (decimal.TryParse(str, NumberStyles.Float, inv, out var m)) { result = m; return true; } return false; }
            if (t == typeof(int)) { if (int.TryParse(str, NumberStyles.Integer, inv, out var i)) { result = i; return true; } return false; }
            if (t == typeof(long)) { if (long.TryParse(str, NumberStyles.Integer, inv, out var l)) { result = l; return true; } return false; }
            if (t == typeof(uint)) { if (uint.TryParse(str, NumberStyles.Integer, inv, out var ui)) { result = ui; return true; } return false; }
            if (t == typeof(short)) { if (short.TryParse(str, NumberStyles.Integer, inv, out var sh)) { result = sh; return true; } return false; }
            if (t == typeof(byte)) { if (byte.TryParse(str, NumberStyles.Integer, inv, out var by)) { result = by; return true; } return false; }
            if (t == typeof(char)) { result = str.Length > 0 ? str[0] : '\0'; return true; }
            if (t == typeof(Guid)) { if (Guid.TryParse(str, out var g)) { result = g; return true; } return false; }
            if (t == typeof(DateTime)) { if (DateTime.TryParse(str, inv, DateTimeStyles.None, out var dt)) { result = dt; return true; } return false; }
            if (t == typeof(TimeSpan)) { if (TimeSpan.TryParse(str, inv, out var ts)) { result = ts; return true; } return false; }
            if (t == typeof(Uri)) { result = new Uri(str, UriKind.RelativeOrAbsolute); return true; }
            if (t == typeof(Type)) { result = Type.GetType(str); return result != null; }
            if (t == typeof(Color)) { result = ParseColor(str); return result != null; }
            if (t == typeof(Brush) || t == typeof(SolidColorBrush)) { var c = ParseColor(str); if (c == null) return false; result = new SolidColorBrush(c); return true; }
            if (t == typeof(Point)) { var p = str.Split(',').Select(x => double.Parse(x, inv)).ToArray(); result = new Point(p[0], p[1]); return true; }
            if (t == typeof(Size)) { var p = str.Split(',').Select(x => double.Parse(x, inv)).ToArray(); result = new Size(p[0], p[1]); return true; }
            if (t == typeof(Rect)) { var p = str.Split(',').Select(x => double.Parse(x, inv)).ToArray(); result = new Rect(p[0], p[1], p[2], p[3]); return true; }
            if (t == typeof(Easing))
            {
                var f = typeof(Easing).GetField(str.Replace("Easing.", ""), BindingFlags.Public | BindingFlags.Static | BindingFlags.IgnoreCase);
                result = f?.GetValue(null); return result != null;
            }
            if (t == typeof(IList<string>) || t == typeof(List<string>)) { result = str.Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList(); return true; }
            var conv = t.GetCustomAttribute<TypeConverterAttribute>(true);
            if (conv != null && Type.GetType(conv.ConverterTypeName) is { } ct && Activator.CreateInstance(ct) is TypeConverter tc1)
            { result = tc1.ConvertFrom(null, inv, s); return true; }
            var implicitOp = FindImplicit(typeof(string), t);
            if (implicitOp != null) { result = implicitOp.Invoke(null, new object[] { s }); return true; }
            var tc2 = TypeDescriptor.GetConverter(t);
            if (tc2.CanConvertFrom(typeof(string))) { result = tc2.ConvertFromInvariantString(s); return true; }
            return false;
        }

        /// <summary>Hex (#RGB, #ARGB, #RRGGBB, #AARRGGBB), named colors (Colors.X) and "Transparent".</summary>
        public static Color? ParseColor(string s)
        {
            s = s.Trim();
            if (s.Length == 0) return null;
            if (s.StartsWith("Colors.")) s = s[7..];
            if (s.StartsWith('#'))
            {
                var h = s[1..];
                if (h.Length == 3) h = "FF" + string.Concat(h.Select(c => $"{c}{c}"));
                else if (h.Length == 4) h = string.Concat(h.Select(c => $"{c}{c}"));
                else if (h.Length == 6) h = "FF" + h;
                if (h.Length != 8 || !uint.TryParse(h, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var argb)) return null;
                return Color.FromRgba((byte)((argb >> 16) & 0xFF), (byte)((argb >> 8) & 0xFF), (byte)(argb & 0xFF), (byte)(argb >> 24));
            }
            var f = typeof(Colors).GetField(s, BindingFlags.Public | BindingFlags.Static | BindingFlags.IgnoreCase);
            if (f?.GetValue(null) is Color named) return named;
            var p = typeof(Colors).GetProperty(s, BindingFlags.Public | BindingFlags.Static | BindingFlags.IgnoreCase);
            return p?.GetValue(null) as Color;
        }
    }
}
