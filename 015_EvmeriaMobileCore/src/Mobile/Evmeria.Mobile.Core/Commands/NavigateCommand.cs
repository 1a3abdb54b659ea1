/*
 * Navigates to a fixed view name through Application.NavigationService when the command executes.
 * The navigation runs inside the view model's ExcecuteFuncAsync, with _onError as the error
 * handler, or ExceptionHandlerHelper.TrackException when none was given. Each constructor picks
 * one parameter source: none, a named key for the command argument, a fixed parameter set, or a
 * factory called on every execution.
 */
using System.Windows.Input;
using Evmeria.Core.Mvvm;
using Evmeria.Mobile.Core.Helpers;

namespace Evmeria.Mobile.Core.Commands;

public class NavigateCommand : ICommand
{
    #region definitions

    private readonly Action<Exception> _onError;

    private readonly ViewModelBase _viewModelBase;

    private readonly string _parameterName;

    private readonly Func<INavigationParameters> _getParameters;

    private readonly INavigationParameters _navigationParameters;

    private readonly string _navigateToViewName;

    public event EventHandler CanExecuteChanged;

    #endregion definitions

    #region constructors

    public NavigateCommand(string navigateToViewName, ViewModelBase viewModelBase, Action<Exception> onError = null)
    {
        _onError = onError;
        _viewModelBase = viewModelBase;
        _navigateToViewName = navigateToViewName;
    }

    public NavigateCommand(string navigateToViewName, string parameterName, ViewModelBase viewModelBase, Action<Exception> onError = null)
    {
        _onError = onError;
        _viewModelBase = viewModelBase;
        _parameterName = parameterName;
        _navigateToViewName = navigateToViewName;
    }

    public NavigateCommand(string navigateToViewName, INavigationParameters parameters, ViewModelBase viewModelBase, Action<Exception> onError = null)
    {
        _onError = onError;
        _viewModelBase = viewModelBase;
        _navigationParameters = parameters;
        _navigateToViewName = navigateToViewName;
    }

    public NavigateCommand(string navigateToViewName, Func<INavigationParameters> getParameters, ViewModelBase viewModelBase, Action<Exception> onError = null)
    {
        _onError = onError;
        _viewModelBase = viewModelBase;
        _getParameters = getParameters;
        _navigateToViewName = navigateToViewName;
    }

    #endregion constructors

    #region methods

    /// <summary>
    /// Always enabled, and this class never raises CanExecuteChanged.
    /// </summary>
    public bool CanExecute(object parameter)
    {
        return true;
    }

    public async void Execute(object parameter)
    {
        var function = async () =>
        {
            // The factory wins, then the fixed set, then a new empty set; a factory that returns
            // null falls back to the fixed set.
            var navigationParameters = _getParameters?.Invoke() ?? _navigationParameters ?? new NavigationParameters();
            // The command argument is stored under this key, or under "DefaultParameter" when none
            // was given. It is added only when the chosen set is a NavigationParameters instance;
            // other INavigationParameters implementations are passed on without it.
            var parameterName = _parameterName ?? "DefaultParameter";
            (navigationParameters as NavigationParameters)?.Add(parameterName, parameter);
            await Application.NavigationService.NavigateToAsync(_navigateToViewName, navigationParameters);
        };

        await _viewModelBase.ExcecuteFuncAsync(function, _onError ?? ExceptionHandlerHelper.TrackException);
    }

    #endregion methods
}
