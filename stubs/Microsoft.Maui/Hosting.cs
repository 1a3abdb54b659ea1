// Stand-in for .NET MAUI hosting (Microsoft.Maui.Hosting): MauiApp and MauiAppBuilder over Microsoft.Extensions.DependencyInjection. No drawing or layout; written for TalvoDex.Mobile.
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls;

namespace Microsoft.Maui.Hosting
{
    public interface IFontCollection
    {
        IFontCollection AddFont(string filename, string? alias = null);
    }

    /// <summary>Fonts registered by file name and alias (kept for lookups; nothing is drawn).</summary>
    public sealed class FontCollection : List<(string File, string? Alias)>, IFontCollection
    {
        public IFontCollection AddFont(string filename, string? alias = null) { Add((filename, alias)); return this; }
    }

    public sealed class MauiAppBuilder
    {
        internal MauiAppBuilder() { Services.AddSingleton(Fonts); }
        public IServiceCollection Services { get; } = new ServiceCollection();
        internal FontCollection Fonts { get; } = new();
        public MauiApp Build() => new(Services.BuildServiceProvider());
    }

    public sealed class MauiApp : IDisposable, IAsyncDisposable
    {
        private readonly ServiceProvider _services;
        internal MauiApp(ServiceProvider services) { _services = services; }
        public IServiceProvider Services => _services;
        /// <summary>
        /// useDefaults is ignored, and the builder starts with only the FontCollection registered;
        /// MAUI's CreateBuilder adds its default services when the flag is true.
        /// </summary>
        public static MauiAppBuilder CreateBuilder(bool useDefaults = true) => new();

        /// <summary>Makes the app object registered by UseMauiApp (its constructor runs here, as on a phone at launch).</summary>
        public Application CreateApplication() => _services.GetRequiredService<Application>();

        public void Dispose() => _services.Dispose();
        public ValueTask DisposeAsync() => _services.DisposeAsync();
    }

    public static class FontsMauiAppBuilderExtensions
    {
        public static MauiAppBuilder ConfigureFonts(this MauiAppBuilder builder, Action<IFontCollection>? configureDelegate)
        {
            configureDelegate?.Invoke(builder.Fonts);
            return builder;
        }
    }
}

namespace Microsoft.Maui.Controls.Hosting
{
    using Microsoft.Extensions.DependencyInjection;
    using Microsoft.Maui.Hosting;

    public static class AppHostBuilderExtensions
    {
        public static MauiAppBuilder UseMauiApp<TApp>(this MauiAppBuilder builder) where TApp : class, IApplication
        {
            builder.Services.AddSingleton<TApp>();
            builder.Services.AddSingleton<Application>(sp => (Application)(object)sp.GetRequiredService<TApp>());
            builder.Services.AddSingleton<IApplication>(sp => sp.GetRequiredService<TApp>());
            return builder;
        }

        public static MauiAppBuilder UseMauiApp<TApp>(this MauiAppBuilder builder, Func<IServiceProvider, TApp> implementationFactory) where TApp : class, IApplication
        {
            builder.Services.AddSingleton(implementationFactory);
            builder.Services.AddSingleton<Application>(sp => (Application)(object)sp.GetRequiredService<TApp>());
            builder.Services.AddSingleton<IApplication>(sp => sp.GetRequiredService<TApp>());
            return builder;
        }

        /// <summary>
        /// Returns the builder unchanged, where MAUI registers its compatibility services.
        /// </summary>
        public static MauiAppBuilder UseMauiCompatibility(this MauiAppBuilder builder) => builder;
    }
}

namespace Microsoft.Maui
{
    /// <summary>What UseMauiApp accepts (Microsoft.Maui.Controls.Application implements it).</summary>
    public interface IApplication { }
}
