/*
 * Displays a title and message handed over through navigation. NavigateParameters reads a
 * ParameterNavigator and copies its Title and Message into the two bindable properties, and
 * CloseViewCommand dismisses the modal page by popping it.
 */
using Evmeria.Core.Mvvm;
using Evmeria.Mobile.Core;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Services.Constants;
using Microsoft.Maui.Controls;
using static Microsoft.Maui.ApplicationModel.Permissions;
using System;
using System.Windows.Input;

namespace TalvoDex.Mobile.Shared.ViewModels
{
    internal class PoliciesViewModel : MobileViewModelBase
    {
        #region Fields
        private ParameterNavigator _parameterNavigator;
        private string _title;
        private string _userMessage;

        #endregion Fields
        #region Commands
        public ICommand CloseViewCommand
        {
            get;
        }
        #endregion
        #region Constructors
        public PoliciesViewModel()
        {
            CloseViewCommand = new Command(() =>
            {
                // The pop runs through the base class's ExcecuteFunc rather than being awaited
                // directly by the command delegate.
                ExcecuteFunc(async delegate
                {
                    await _navigationService.PopModalAsync();
                });
            });
        }

        #region Abstracts

        public override void NavigateParameters(INavigationParameters navigationParameters)
        {
            // The navigator is kept in a field, but its Title and Message are read only once, when
            // the parameters arrive.
            _parameterNavigator = navigationParameters.GetValue<ParameterNavigator>(Variables.ParameterNavigator);
            MessageTitle = _parameterNavigator.Title;
            UserMessage = _parameterNavigator.Message;
        }

        #endregion
        #endregion
        #region Properties

        public string MessageTitle
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        public string UserMessage
        {
            get => _userMessage;
            set => SetProperty(ref _userMessage, value);
        }

        #endregion


    }
}
