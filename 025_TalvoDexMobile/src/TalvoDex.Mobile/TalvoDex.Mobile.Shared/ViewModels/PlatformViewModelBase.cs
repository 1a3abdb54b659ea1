/*
 * Base view model that themes a page from a NavigationOptions object. The constructor starts from
 * ResourceHelper's defaults, and NavigateParameters may replace them with options passed in.
 * Assigning NavigationOptions cascades into PlatformOption, whose setter pushes colors, texts, the
 * image and source identifiers into bindable properties on the main thread. OnViewAppearingAsync
 * reapplies the alliance color before deferring to the base class.
 */
using Evmeria.Core.Mvvm;
using Evmeria.Mobile.Core;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Resources.Helpers;
using TalvoDex.Mobile.Services.Constants;
using System;
using System.Threading.Tasks;
using Microsoft.Maui.ApplicationModel;
using Color = Microsoft.Maui.Graphics.Color;

namespace TalvoDex.Mobile.Shared.ViewModels
{
    public class PlatformViewModelBase : MobileViewModelBase
    {
        #region Fields

        private string _allianceText;
        private string _searchPlaceholderText;
        private string _allianceImageUrl;
        private NavigationOptions _navigationOptions;
        private PlatformOption _platformOption;

        #endregion Fields

        #region Constructor
        public PlatformViewModelBase()
        {
            // Assigning through the property also runs the PlatformOption setter, so the lines
            // below overwrite some of what it applied. For example, SearchPlaceholderText ends up
            // with the options-level text rather than the platform one.
            NavigationOptions = ResourceHelper.GetDefaultNavigationOptions();
            PrimaryColor = NavigationOptions.PlatformOption.AllianceColor;
            SearchPlaceholderText = NavigationOptions.SearchPlaceholderText;
            PrimaryBackgroundColor = NavigationOptions.PlatformOption.PrimaryBackgroundColor;
            PrimaryButtonColor = NavigationOptions.PlatformOption.PrimaryButtonColor;
        }
        #endregion

        #region Abstracts
        public override void NavigateParameters(INavigationParameters navigationParameters)
        {
            // The current options are passed as the fallback value to GetValue, and any null that
            // comes back is replaced with defaults by the setter.
            NavigationOptions = navigationParameters.GetValue(Variables.NavigationOptions, NavigationOptions);
        }

        public override Task OnViewAppearingAsync()
        {
            if (NavigationOptions?.PlatformOption?.AllianceColor is not null)
            {
                PrimaryColor = NavigationOptions.PlatformOption.AllianceColor;
            }
            return base.OnViewAppearingAsync();
        }

        #endregion

        #region Methods

        protected Task LongSnackbarAsync(string message)
        {
            // The background is the bindable PrimaryButtonColor, while the text color is read
            // straight from PlatformOption.
            return _deviceCommunicatorService.LongSnackbarAsync(message, PrimaryButtonColor, NavigationOptions.PlatformOption.PrimaryButtonTextColor);
        }


        #endregion Methods

        #region Properties
        protected NavigationOptions NavigationOptions
        {
            get => _navigationOptions;
            set
            {
                // Null is never stored; it is replaced by a fresh default set, and every
                // assignment re-runs the PlatformOption setter.
                _navigationOptions = value ?? ResourceHelper.GetDefaultNavigationOptions();
                PlatformOption = _navigationOptions.PlatformOption;
            }
        }
        public PlatformOption PlatformOption
        {
            get => _platformOption;
            set
            {
                SetProperty(ref _platformOption, value);
                if (_platformOption is null)
                {
                    return;
                }
                // Writes the option back so that NavigationOptions still holds it when
                // PlatformOption is assigned directly.
                _navigationOptions.PlatformOption = _platformOption;
                // The updates are marshalled to the main thread, and the setter blocks until they
                // finish, so callers see the new values once the assignment returns.
                MainThread.InvokeOnMainThreadAsync(() => { 
                    PrimaryColor = _platformOption.AllianceColor;
                    SearchPlaceholderText = _platformOption.SearchPlaceholderText;
                    AllianceImageUrl = _platformOption.AllianceImage;
                    AllianceText = _platformOption.AllianceText;
                    DistributorReferenceCode = _platformOption.DistributorReferenceCode;
                    PrimaryBackgroundColor = _platformOption.PrimaryBackgroundColor;
                    SourceId = _platformOption.SourceId;
                    SourceType = _platformOption.SourceType;
                }).GetAwaiter().GetResult();
               
            }
        }

        public string SearchPlaceholderText
        {
            get => _searchPlaceholderText;
            set => SetProperty(ref _searchPlaceholderText, value);
        }

        public string DistributorReferenceCode { get; private set; }

        public string AllianceText
        {
            get => _allianceText;
            set => SetProperty(ref _allianceText, value);
        }

        public string AllianceImageUrl
        {
            get => _allianceImageUrl;
            set => SetProperty(ref _allianceImageUrl, value);
        }

        public Guid SourceId { get; private set; }

        public string SourceType { get; private set; }

        #endregion Properties
    }
}
