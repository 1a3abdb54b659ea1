/*
 * Navigation contract: views registered under string keys or by type, a root or navigation page,
 * push and modal navigation with parameters, pops, and an OnNavigating event.
 */
using System.Runtime.CompilerServices;
using Evmeria.Core.Mvvm;

namespace Evmeria.Mobile.Core.Interfaces;

public interface INavigationService
{
    #region events

    event NavigatingDelegate OnNavigating;

    #endregion

    #region methods

    void Init(Type[] applicationType);

    void RegisterView<TView>(string viewKey)
        where TView : Page, new();

    void RegisterViews<TRootAssemblyClass>() 
        where TRootAssemblyClass : class;

    void SetNavigationPage(Page page);

    /// <summary>
    /// When callerClassName is omitted, CallerFilePath makes the compiler pass the calling source
    /// file's path, not a class name.
    /// </summary>
    void SetRootPage(string viewKey, bool isNavigable = true, bool newInstance = false, INavigationParameters navigationParameters = null, [CallerFilePath] string callerClassName = null);

    void UnregisterView(string viewKey);

    /// <summary>
    /// The default here is an empty string, where the other overloads default to null.
    /// </summary>
    Task NavigateToAsync(string viewKey, INavigationParameters navigationParameters, bool newInstance = false, [CallerFilePath] string callerClassName = "");

    Task NavigateToAsync(string viewKey, bool newInstance = false, [CallerFilePath] string callerClassName = null);

    /// <summary>
    /// The generic forms need a Page type with a parameterless constructor; the Page overloads take
    /// an existing instance.
    /// </summary>
    Task NavigateToAsync<TPage>() where TPage : Page, new();

    Task NavigateToAsync(Page page);

    Task NavigateToModalAsync(string viewKey, INavigationParameters navigationParameters, bool newInstance = false, [CallerFilePath] string callerClassName = null);

    Task NavigateToModalAsync(string viewKey, bool newInstance = false, [CallerFilePath] string callerClassName = null);

    Task NavigateToModalAsync<TPage>() where TPage : Page, new();

    Task NavigateToModalAsync(Page page);

    /// <summary>
    /// Each pop except the root pops accepts optional navigation parameters.
    /// </summary>
    Task PopAsync(INavigationParameters navigationParameters = default);

    Task PopAsync(bool animated, INavigationParameters navigationParameters = default);

    Task PopModalAsync(INavigationParameters navigationParameters = default);

    Task PopModalAsync(bool animated, INavigationParameters navigationParameters = default);

    Task PopToRootAsync();

    Task PopToRootAsync(bool animated);

    #endregion
}
