/*
 * Keeps a registry of page types by view key, resolves pages through the dependency locator, and
 * drives push, modal and pop navigation on a stored INavigation. Init or RegisterViews scan an
 * assembly's public Page subclasses into the registry. SetRootPage then wraps the resolved page in
 * a NavigationPage, makes it the application's main page and, when navigable, keeps its
 * INavigation for every later push and pop. Keyed navigation goes through GetView, which fills the
 * navigation parameters, hands them to the view model and raises OnNavigating before the push.
 * Pops let the closing page's view model react first, then notify the view model of the page that
 * is revealed.
 */
using Evmeria.Core.IoC;
using Evmeria.Core.Mvvm;
using Evmeria.Core.Shared.Attributes;
using Evmeria.Core.Shared.Enums;
using Evmeria.Mobile.Core.Helpers;
using Evmeria.Mobile.Core.Interfaces;
using System.Runtime.CompilerServices;

namespace Evmeria.Mobile.Core.Services;

/// <summary>
/// Navigation service
/// </summary>
[RegisterDependency(Lifespan.Singleton)]
    public class NavigationService : INavigationService
{
    #region Private

    /// <summary>
    /// Maps each view key to its page type and an instance slot; RegisterView always stores a null
    /// instance, so GetViewInstance resolves a page from the dependency locator each time it is
    /// asked.
    /// </summary>
    private readonly Dictionary<string, (Type View, Page Instance)> _viewContainer;
    /// <summary>
    /// SetRootPage takes the write lock while every navigation and pop method takes the read lock,
    /// so root swaps never overlap navigation; recursion is allowed because public methods nest
    /// inside one another.
    /// </summary>
    private readonly ReaderWriterLockSlim _readerWriterLockSlim;
    /// <summary>
    /// Guards Init so that only its first call scans assemblies.
    /// </summary>
    private bool _initialized;
    /// <summary>
    /// Null until SetNavigationPage or a navigable SetRootPage sets it, and reset to null by a
    /// non-navigable root; the navigation and pop methods dereference it with the null-forgiving
    /// operator, so they need it set first.
    /// </summary>
    private INavigation? _navigation;

    #endregion

    #region Delegates

    /// <summary>
    /// Raised only by GetView and only for pages whose binding context is a ViewModelBase; the
    /// generic and Page overloads never raise it.
    /// </summary>
    public event NavigatingDelegate? OnNavigating;

    #endregion

    #region Constructors

    /// <summary>
    /// Base Constructor
    /// </summary>
    public NavigationService()
    {
        _viewContainer = new Dictionary<string, (Type View, Page Instance)>();
        _readerWriterLockSlim = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);
    }

    #endregion

    #region Public Methods

    /// <inheritdoc/>
    public void Init(params Type[] viewRegisterType)
    {
        // Later calls are ignored even with other types; RegisterViews can still add assemblies
        // afterwards.
        if (!_initialized)
        {
            _initialized = true;
            //Load Views
            foreach (var type in viewRegisterType)
            {
                // Registers every exported Page subclass of the assembly that contains this type,
                // not only the type itself.
                LoadViews(type);
            }
        }
    }

    /// <inheritdoc/>
    public void RegisterView<TView>(string viewKey) where TView : Page, new()
    {
        // The new() constraint is not used to build the page; the page is resolved later through
        // the dependency locator.
        RegisterView(viewKey, typeof(TView));
    }

    /// <inheritdoc/>
    public void RegisterViews<TRootAssemblyClass>() where TRootAssemblyClass : class
    {
        LoadViews(typeof(TRootAssemblyClass));
    }

    /// <inheritdoc/>
    public void SetNavigationPage(Page page)
    {
        //Set the navigation context for future navigation management.
        _navigation = page.Navigation;
    }

    /// <inheritdoc/>
    public void SetRootPage(string viewKey, bool isNavigable = true, bool newInstance = false, INavigationParameters? navigationParameters = null, [CallerFilePath] string? callerClassName = null)
    {
        _readerWriterLockSlim.EnterWriteLock();
        try
        {
            // The caller's source path arrives through CallerFilePath and becomes NavigateFrom
            // inside GetView.
            var newViewInstance = GetView(viewKey, callerClassName, newInstance, navigationParameters);
            // An existing NavigationPage is used as is; any other page is wrapped so it has a
            // navigation stack.
            var rootPage = GetRootPage(newViewInstance);
            if (isNavigable)
                SetNavigationPage(rootPage);
            else
                _navigation = null;
            // Requires a running application, since Application.Current is dereferenced without a
            // check.
            Application.Current!.MainPage = rootPage;
        }
        finally
        {
            _readerWriterLockSlim.ExitWriteLock();
        }
    }

    /// <inheritdoc/>
    public void UnregisterView(string viewKey)
    {
        // An unknown key is ignored rather than reported.
        if (_viewContainer.ContainsKey(viewKey))
        {
            _viewContainer.Remove(viewKey);
        }
    }

    private Page GetRootPage(Page view)
    {
        var rootPage = view;
        if (!typeof(NavigationPage).IsInstanceOfType(view))
        {
            rootPage = new NavigationPage(view);
        }

        return rootPage;
    }

    private void RegisterView(string viewKey, Type view)
    {
        // Empty or null keys are rejected before anything is stored.
        if (string.IsNullOrEmpty(viewKey)) throw new ArgumentNullException("Invalid parameter viewKey.");
        if (view == null) throw new ArgumentNullException("Invalid parameter view.");

        // Indexer assignment overwrites an existing key, so registering the same key again
        // replaces its type.
        _viewContainer[viewKey] = new(view, null);
    }

    private void LoadViews(Type type)
    {
        // Only public types are scanned, and IsSubclassOf leaves out Page itself.
        var assemblyViews = type.Assembly.GetExportedTypes();
        foreach (var item in assemblyViews)
        {
            if (item.IsSubclassOf(typeof(Page)))
            {
                // The key is the simple class name, so a class named LoginPage is reached with
                // "LoginPage"; equal names from two assemblies overwrite each other, with the last
                // one scanned winning.
                var viewKey = item.Name;
                RegisterView(viewKey, item);
            }
        }
    }

    private Page GetViewInstance(string viewKey, bool newInstance)
    {
        if (_viewContainer.ContainsKey(viewKey))
        {
            var registeredView = _viewContainer[viewKey];
            var viewType = registeredView.View;
            var viewInstance = registeredView.Instance;
            // A missing instance or newInstance set to true both cause a fresh resolution of the
            // registered type.
            if (viewInstance == null || newInstance)
            {
                viewInstance = DependencyLocator.GetInstance<Page>(viewType);
            }
            return viewInstance;
        }

        // Navigating to a key that was never registered, or was unregistered, throws here.
        throw new Exception($"The view key {viewKey} was not found. Please use the Register method before to call the view {viewKey}.");
    }

    private Page GetView(string viewKey, string? callerClassName, bool newInstance, INavigationParameters? navigationParameters, [CallerMemberName] string? callerMemberName = null)
    {
        //Get or create a view instance.
        var view = GetViewInstance(viewKey, newInstance);

        // Pages without a ViewModelBase binding context are returned untouched: no parameters are
        // set and OnNavigating is not raised.
        if (view.BindingContext == null || view.BindingContext is not ViewModelBase viewModelBase) return view;

        // Takes the caller's file name from its path; for "...\Views\HomePage.xaml.cs" the last
        // segment is "HomePage.xaml.cs" and the next call gives "HomePage.xaml".
        var classArray = callerClassName!.Split('\\');
        var fromView = Path.GetFileNameWithoutExtension(classArray[^1]);

        navigationParameters ??= new NavigationParameters();
        // Drops the last five characters, so "HomePage.xaml" becomes "HomePage" and
        // "HomeViewModel" becomes "HomeView"; the caller's file name must therefore have at least
        // five characters. A passed-in parameters object is changed in place.
        navigationParameters.NavigateFrom = fromView[..^5];

        //Set the navigation parameters before to navigate.
        viewModelBase.NavigateParameters(navigationParameters);

        // Method holds the name of the public method that called GetView, such as NavigateToAsync
        // or SetRootPage, through CallerMemberName.
        var args = new NavigatingArgs
        {
            Method = callerMemberName,
            FromView = navigationParameters.NavigateFrom,
            ToView = viewKey,
            NavigationParameters = navigationParameters
        };

        // Raised after the view model has its parameters but before the page is pushed or set as
        // root.
        OnNavigating?.Invoke(this, args);

        return view;
    }

    ///<inheritdoc/>
    public async Task NavigateToAsync(string viewKey, INavigationParameters navigationParameters, bool newInstance = false, [CallerFilePath] string? callerClassName = null)
    {
        // The read lock lets navigations run together but waits while SetRootPage holds the write
        // lock.
        _readerWriterLockSlim.EnterReadLock();
        try
        {
            var view = GetView(viewKey, callerClassName, newInstance, navigationParameters);
            // Delegates to the Page overload, which pushes onto the stored INavigation.
            await NavigateToAsync(view);
        }
        finally
        {
            _readerWriterLockSlim.ExitReadLock();
        }
    }

    ///<inheritdoc/>
    public async Task NavigateToAsync(string viewKey, bool newInstance = false, [CallerFilePath] string? callerClassName = null)
    {
        _readerWriterLockSlim.EnterReadLock();
        try
        {
            var view = GetView(viewKey, callerClassName, newInstance, null);
            await NavigateToAsync(view);
        }
        finally
        {
            _readerWriterLockSlim.ExitReadLock();
        }
    }

    ///<inheritdoc/>
    public async Task NavigateToAsync<TPage>() where TPage : Page, new()
    {
        _readerWriterLockSlim.EnterReadLock();
        try
        {
            // Built directly with new, bypassing the registry, the dependency locator, parameter
            // passing and OnNavigating.
            var view = new TPage();
            await NavigateToAsync(view);
        }
        finally
        {
            _readerWriterLockSlim.ExitReadLock();
        }
    }

    ///<inheritdoc/>
    public async Task NavigateToAsync(Page page) => await _navigation!.PushAsync(page);

    ///<inheritdoc/>
    public async Task NavigateToModalAsync(string viewKey, INavigationParameters navigationParameters, bool newInstance = false, [CallerFilePath] string? callerClassName = null)
    {
        _readerWriterLockSlim.EnterReadLock();
        try
        {
            var view = GetView(viewKey, callerClassName, newInstance, navigationParameters);
            await NavigateToModalAsync(view);
        }
        finally
        {
            _readerWriterLockSlim.ExitReadLock();
        }
    }

    ///<inheritdoc/>
    public async Task NavigateToModalAsync(string viewKey, bool newInstance = false, [CallerFilePath] string? callerClassName = null)
    {
        _readerWriterLockSlim.EnterReadLock();
        try
        {
            var view = GetView(viewKey, callerClassName, newInstance, null);
            await NavigateToModalAsync(view);
        }
        finally
        {
            _readerWriterLockSlim.ExitReadLock();
        }
    }

    ///<inheritdoc/>
    public async Task NavigateToModalAsync<TPage>() where TPage : Page, new()
    {
        _readerWriterLockSlim.EnterReadLock();
        try
        {
            var view = new TPage();
            await NavigateToModalAsync(view);
        }
        finally
        {
            _readerWriterLockSlim.ExitReadLock();
        }
    }

    ///<inheritdoc/>
    public async Task NavigateToModalAsync(Page page) => await _navigation!.PushModalAsync(page);

    ///<inheritdoc/>
    public async Task PopAsync(INavigationParameters? navigationParameters = null)
    {
        _readerWriterLockSlim.EnterReadLock();
        try
        {
            // The count check keeps RaiseViewClosingAsync from indexing an empty stack.
            if(_navigation!.NavigationStack.Count > 0)
            {
                try
                {
                    // Any exception from the view model's closing handler still lets the finally
                    // block pop and notify, then continues to the caller.
                    await RaiseViewClosingAsync();
                }
                finally
                {
                    //Close the view.
                    await _navigation!.PopAsync();
                    // After the pop, the top of the stack is the page being returned to, and that
                    // page is the one notified.
                    await RaiseViewNavigationBackAsync(navigationParameters);
                }
            }
        }
        finally
        {
            _readerWriterLockSlim.ExitReadLock();
        }
    }

    ///<inheritdoc/>
    public async Task PopAsync(bool animated, INavigationParameters? navigationParameters = null)
    {
        _readerWriterLockSlim.EnterReadLock();
        try
        {
            if (_navigation!.NavigationStack.Count > 0)
            {
                try
                {
                    await RaiseViewClosingAsync();
                }
                finally
                {
                    //Close the view.
                    await _navigation!.PopAsync(animated); 
                    await RaiseViewNavigationBackAsync(navigationParameters);
                }
            }
        }
        finally
        {
            _readerWriterLockSlim.ExitReadLock();
        }
    }

    ///<inheritdoc/>
    public async Task PopModalAsync(INavigationParameters? navigationParameters = null)
    {
        _readerWriterLockSlim.EnterReadLock();
        try
        {
            // Same closing, pop and notify sequence as PopAsync, applied to the modal stack.
            if (_navigation!.ModalStack.Count > 0)
            {
                try
                {
                    await RaiseModalViewClosingAsync();
                }
                finally
                {
                    //Close the view.
                    await _navigation!.PopModalAsync();
                    await RaiseModalViewNavigationBackAsync(navigationParameters);
                }
            }
        }
        finally
        {
            _readerWriterLockSlim.ExitReadLock();
        }
    }

    ///<inheritdoc/>
    public async Task PopModalAsync(bool animated, INavigationParameters? navigationParameters = null)
    {
        _readerWriterLockSlim.EnterReadLock();
        try
        {
            if (_navigation!.ModalStack.Count > 0)
            {
                try
                {
                    await RaiseModalViewClosingAsync();
                }
                finally
                {
                    //Close the view.
                    await _navigation!.PopModalAsync(animated);
                    await RaiseModalViewNavigationBackAsync(navigationParameters);
                }
            }
        }
        finally
        {
            _readerWriterLockSlim.ExitReadLock();
        }
    }

    ///<inheritdoc/>
    public async Task PopToRootAsync()
    {
        _readerWriterLockSlim.EnterReadLock();
        try
        {
            // Pops to the root without calling any closing or navigation-back handlers.
            await _navigation!.PopToRootAsync();
        }
        finally
        {
            _readerWriterLockSlim.ExitReadLock();
        }
    }

    ///<inheritdoc/>
    public async Task PopToRootAsync(bool animated)
    {
        _readerWriterLockSlim.EnterReadLock();
        try
        {
            await _navigation!.PopToRootAsync(animated);
        }
        finally
        {
            _readerWriterLockSlim.ExitReadLock();
        }
    }
    
    private async Task RaiseModalViewClosingAsync()
    {
        // The last element of ModalStack is the modal page currently shown.
        var currentView = _navigation!.ModalStack[_navigation!.ModalStack.Count - 1];
        await RaiseViewClosingAsync(currentView);
    }

    private async Task RaiseViewClosingAsync()
    {
        //Visualize the view that is shown in this moment.
        var currentView = _navigation!.NavigationStack[_navigation!.NavigationStack.Count - 1];
        await RaiseViewClosingAsync(currentView);
    }

    private async Task RaiseViewClosingAsync(Page view)
    {
        if (view.BindingContext is ViewModelBase viewModelBase)
        {
            //This execute the method OnViewClosingAsync from a current ViewModel.
            await viewModelBase.OnViewClosingAsync();
        }
    }

    private async Task RaiseModalViewNavigationBackAsync(INavigationParameters? navigationParameters)
    {
        try
        {
            // Only a modal page left underneath is notified; when the last modal closes, no page
            // in the ordinary stack is told.
            if (!_navigation!.ModalStack.Count.Equals(0))
            {
                var currentView = _navigation!.ModalStack[_navigation!.ModalStack.Count - 1];
                await RaiseViewNavigationBackAsync(currentView, navigationParameters);
            }
        }
        catch (Exception ex)
        {
            // Failures are only tracked, so the pop the caller awaited still completes.
            ExceptionHandlerHelper.TrackException(ex);
        }
    }

    private async Task RaiseViewNavigationBackAsync(INavigationParameters? navigationParameters)
    {
        try
        {
            if (!_navigation!.NavigationStack.Count.Equals(0))
            {
                //Visualize the next view that is shown now, that is the previous view.
                var currentView = _navigation!.NavigationStack[_navigation!.NavigationStack.Count - 1];
                await RaiseViewNavigationBackAsync(currentView, navigationParameters);
            }
        }
        catch (Exception ex)
        {
            ExceptionHandlerHelper.TrackException(ex);
        }
    }

    private async Task RaiseViewNavigationBackAsync(Page view, INavigationParameters? navigationParameters)
    {
        try
        {
            if (view.BindingContext is ViewModelBase viewModelBase)
            {
                // Passes on the parameters given to the pop, which may be null.
                await viewModelBase.NavigationBack(navigationParameters);
            }
        }
        catch (Exception ex)
        {
            ExceptionHandlerHelper.TrackException(ex);
        }
    }

    #endregion
}
