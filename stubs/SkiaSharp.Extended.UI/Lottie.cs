// Stand-in for SkiaSharp.Extended.UI (assembly SkiaSharp.Extended.UI), written for TalvoDex.Mobile: only the members the project uses.
// A Lottie animation view whose Source and RepeatCount are plain bindable properties; nothing is played or drawn. Not SkiaSharp's code.
using System.ComponentModel;
using System.Globalization;
using Microsoft.Maui.Controls;

namespace SkiaSharp.Extended.UI.Controls
{
    /// <summary>Where a Lottie animation comes from. A string converts to a file source, or a URI source for http(s) addresses.</summary>
    [TypeConverter(typeof(SKLottieImageSourceConverter))]
    public abstract class SKLottieImageSource : Element
    {
        public static implicit operator SKLottieImageSource(string source) => SKLottieImageSourceConverter.FromString(source);
    }

    public class SKFileLottieImageSource : SKLottieImageSource
    {
        public static readonly BindableProperty FileProperty = BindableProperty.Create(nameof(File), typeof(string), typeof(SKFileLottieImageSource), null);
        public string? File { get => (string?)GetValue(FileProperty); set => SetValue(FileProperty, value); }
        public override string ToString() => $"File: {File}";
    }

    public class SKUriLottieImageSource : SKLottieImageSource
    {
        public static readonly BindableProperty UriProperty = BindableProperty.Create(nameof(Uri), typeof(Uri), typeof(SKUriLottieImageSource), null);
        public Uri? Uri { get => (Uri?)GetValue(UriProperty); set => SetValue(UriProperty, value); }
        public override string ToString() => $"Uri: {Uri}";
    }

    public class SKLottieImageSourceConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext? context, Type sourceType) => sourceType == typeof(string) || sourceType == typeof(Uri);
        public override object? ConvertFrom(ITypeDescriptorContext? context, CultureInfo? culture, object value)
            => value is Uri u ? new SKUriLottieImageSource { Uri = u } : FromString((string)value);

        internal static SKLottieImageSource FromString(string s)
            => Uri.TryCreate(s, UriKind.Absolute, out var u) && u.Scheme.StartsWith("http", StringComparison.OrdinalIgnoreCase)
                ? new SKUriLottieImageSource { Uri = u }
                : new SKFileLottieImageSource { File = s };
    }

    /// <summary>A Lottie animation: Source, RepeatCount (-1 = forever), IsAnimationEnabled.</summary>
    public class SKLottieView : View
    {
        /// <summary>
        /// In this stub a new Source only receives the view's binding context and is never loaded,
        /// unlike the library's view, which loads the animation whenever Source changes.
        /// </summary>
        public static readonly BindableProperty SourceProperty = BindableProperty.Create(nameof(Source), typeof(SKLottieImageSource), typeof(SKLottieView), null,
            propertyChanged: (b, o, n) => { if (n is BindableObject s) SetInheritedBindingContext(s, b.BindingContext); });
        public static readonly BindableProperty RepeatCountProperty = BindableProperty.Create(nameof(RepeatCount), typeof(int), typeof(SKLottieView), 0);
        public static readonly BindableProperty IsAnimationEnabledProperty = BindableProperty.Create(nameof(IsAnimationEnabled), typeof(bool), typeof(SKLottieView), true);

        public SKLottieImageSource? Source { get => (SKLottieImageSource?)GetValue(SourceProperty); set => SetValue(SourceProperty, value); }
        public int RepeatCount { get => (int)GetValue(RepeatCountProperty)!; set => SetValue(RepeatCountProperty, value); }
        public bool IsAnimationEnabled { get => (bool)GetValue(IsAnimationEnabledProperty)!; set => SetValue(IsAnimationEnabledProperty, value); }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (Source is BindableObject s) SetInheritedBindingContext(s, BindingContext);
        }
    }
}
