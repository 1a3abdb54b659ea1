/*
 * Base page that resolves the device communicator, takes HideSoftInputOnTapped from app settings,
 * and binds Title to the binding context's "Title". Setting AutoBindViewModel to true loads a view
 * model from a name derived from the page type, but only when no BindingContext is set yet. The
 * Appearing, Disappearing and LayoutChanged events are forwarded to a ViewModelBase context. For a
 * MobileViewModelBase context inside a NavigationPage, the bar colour is swapped to the view
 * model's PrimaryColor on appearing and restored on disappearing. PropertyChanged is watched
 * between those events, so PrimaryColor changes re-apply the colour.
 */
#nullable enable
namespace Evmeria.Mobile.Core
{
    using Evmeria.Core.Configuration;
    using Evmeria.Core.Extensions;
    using Evmeria.Core.IoC;
    using Evmeria.Mobile.Core.Enums;
    using Evmeria.Mobile.Core.Extensions;
    using Evmeria.Mobile.Core.Helpers;
    using Evmeria.Mobile.Core.Interfaces;
    using Microsoft.Maui;
    using Microsoft.Maui.Graphics;
    using System.ComponentModel;

    /// <summary>
    /// Represents the maui application ContentPage.
    /// </summary>
    public class ContentPage : Microsoft.Maui.Controls.ContentPage
    {
        private readonly IDeviceCommunicatorService _deviceCommunicatorService;
        private const string ViewsNameSpacePart = ".Views.";
        private const string ViewModelsNameSpacePart = ".ViewModels.";
        private const string HideSoftInputOnTappedKey = "HideSoftInputOnTapped";
        /// <summary>
        /// Cached assembly-qualified view model name, built once on first use.
        /// </summary>
        private string? _viewModelTypeName;
        /// <summary>
        /// The bar colour in place before this page changed it, which Disappearing restores.
        /// </summary>
        private Microsoft.Maui.Graphics.Color? _backedColor;

        /// <summary>
        /// Gets or sets a valeu indicating if the ViewModel will be automatically bind in the Loaded event.
        /// </summary>
        public bool AutoBindViewModel
        {
            // Only true has an effect, and a context that is already set is never replaced.
            set
            {
                BindContext(value);
            }
        }

        /// <summary>
        /// Gets or sets a valeu indicating if the full screen is disabled.
        /// </summary>
        public FullScreenType FullScreen
        {
            get;
            set;
        }

        private string? ViewModelTypeName
        {
            get
            {
                if (_viewModelTypeName.IsNullOrEmpty())
                {
                    var contentPageType = GetType();
                    // Example: page type Shop.Views.CartPage in assembly Shop gives
                    // "Shop.ViewModels.CartPageModel, Shop"; a namespace without ".Views." keeps
                    // its name and only gains the "Model" suffix.
                    var viewModelTypeName = contentPageType.FullName!.Replace(ViewsNameSpacePart, ViewModelsNameSpacePart);
                    var assemblyFullName = contentPageType.Assembly.FullName;
                    // The assembly-qualified form lets Type.GetType in ViewModelLocator.Resolve
                    // find the type outside the calling assembly.
                    _viewModelTypeName = $"{viewModelTypeName}Model, {assemblyFullName}";
                }

                return _viewModelTypeName;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ContentPage"/> class.
        /// </summary>
        public ContentPage()
        {
            _deviceCommunicatorService = DependencyLocator.GetInstance<IDeviceCommunicatorService>();
            // false is passed as the fallback value for this setting.
            HideSoftInputOnTapped = ConfigurationManager.AppSettings.GetSettingValue(HideSoftInputOnTappedKey, false);

            AttachEventhandlers();

            this.Binding(TitleProperty, new Binding("Title"));
        }

        private void ContentPage_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            // The colour is re-applied only for PrimaryColor changes, and only while the page is
            // subscribed between Appearing and Disappearing.
            if (e.PropertyName == "PrimaryColor")
            {
                SetBarColor(Caller.PropertyChanged);
            }
        }

        /// <summary>
        /// Gets the page view model context.
        /// </summary>
        /// <typeparam name="TViewModel">Type of the view model.</typeparam>
        /// <returns>Returns an instance of the view model.</returns>
        public TViewModel GetViewModel<TViewModel>() where TViewModel : Evmeria.Core.Mvvm.ViewModelBase
        {
            // This is a direct cast, so a context of another type throws InvalidCastException, and
            // a null context returns null.
            return (TViewModel)BindingContext;
        }

        private void BindContext(bool autobind)
        {
            if (autobind && BindingContext is null)
            {
                // Resolve returns null when Type.GetType cannot load the derived name, and that
                // becomes this exception.
                var viewModel = ViewModelLocator.Resolve(ViewModelTypeName!) ?? throw new Exception($"Was not possible to resolve the ViewModel type {ViewModelTypeName}.");
                BindingContext = viewModel;
            }
        }

        private void AttachEventhandlers()
        {
            Appearing += async (sender, e) =>
            {
                this.SetFullScreen();
                SetBarColor(Caller.Appearing);
                if (BindingContext is Evmeria.Core.Mvvm.ViewModelBase baseViewModel)
                {
                    // The page subscribes before awaiting OnViewAppearingAsync, so PrimaryColor
                    // changes made during that call already recolour the bar.
                    baseViewModel.PropertyChanged += ContentPage_PropertyChanged;
                    await baseViewModel.OnViewAppearingAsync();
                }
            };

            Disappearing += async (sender, e) =>
            {
                // The colour is restored first, and the page unsubscribes only after
                // OnViewDisappearingAsync finishes.
                SetBarColor(Caller.Disappearing, true);
                if (BindingContext is Evmeria.Core.Mvvm.ViewModelBase baseViewModel)
                {
                    await baseViewModel.OnViewDisappearingAsync();
                    baseViewModel.PropertyChanged -= ContentPage_PropertyChanged;
                }
            };

            LayoutChanged += async (sender, e) =>
            {
                if (BindingContext is Evmeria.Core.Mvvm.ViewModelBase baseViewModel)
                {
                    await baseViewModel.OnViewLayoutChangedAsync();
                }
            };
        }

        private void SetBarColor(Caller caller, bool revertColor = false)
        {
            // Nothing happens unless the main page is a NavigationPage, the context is a
            // MobileViewModelBase and PrimaryColor differs from ResourceHelper.EmptyColor.
            if (Application.Current?.MainPage is NavigationPage navigationPage)
            {
                if (BindingContext is MobileViewModelBase viewModel)
                {
                    var typeName = GetType().Name;
                    if (viewModel.PrimaryColor.Equals(ResourceHelper.EmptyColor).Equals(false))
                    {
                        if (revertColor)
                        {
                            navigationPage.BarBackgroundColor = _backedColor;
                            // In both branches the old colour is passed first and the new colour
                            // second; here the page's colour goes back to the saved one.
                            _deviceCommunicatorService.SetStatusBarColor(viewModel.PrimaryColor, _backedColor, false, typeName, caller);
                        }
                        else
                        {
                            // The current bar colour is saved before it is overwritten, so the
                            // revert branch can put it back.
                            _backedColor = navigationPage.BarBackgroundColor;
                            navigationPage.BarBackgroundColor = viewModel.PrimaryColor;
                            _deviceCommunicatorService.SetStatusBarColor(_backedColor!, navigationPage.BarBackgroundColor, false, typeName, caller);
                        }
                    }
                }
            }
        }

    }
}
