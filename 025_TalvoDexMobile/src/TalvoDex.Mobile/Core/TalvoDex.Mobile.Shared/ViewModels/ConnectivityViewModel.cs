/*
 * Backs the connectivity screen. It records which screen navigated here, and its return command
 * uses that to choose between making the splash view the root page and closing this screen as a
 * modal.
 */
using System.Windows.Input;
using Evmeria.Core.Configuration;
using Evmeria.Core.Extensions;
using Evmeria.Core.Mvvm;
using Evmeria.Mobile.Core;
using Evmeria.Mobile.Core.Interfaces;
using TalvoDex.Mobile.Shared.Resources;

namespace TalvoDex.Mobile.Shared.ViewModels;

internal class ConnectivityViewModel : MobileViewModelBase
{
    private string _navigateFrom;

    public ICommand ReturnCommand { get; }

    public ConnectivityViewModel(INavigationService navigationService)
    {
        ReturnCommand = new Command(async () =>
        await ExcecuteFuncAsync(async () =>
        {
            // When no origin was recorded, or the origin is the splash view, the splash view is
            // set as root instead of popping a modal.
            if (_navigateFrom.IsNullOrEmpty() || _navigateFrom.Equals(ViewNames.SplashView))
                navigationService.SetRootPage(ViewNames.SplashView);
            else
                await navigationService.PopModalAsync();
        }));
    }

    public override void NavigateParameters(INavigationParameters navigationParameters)
    {
        _navigateFrom = navigationParameters.NavigateFrom;
    }
}
