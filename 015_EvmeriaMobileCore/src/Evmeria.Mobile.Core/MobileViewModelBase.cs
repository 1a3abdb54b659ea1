#nullable enable
namespace Evmeria.Mobile.Core
{
    using Evmeria.Core.IoC;
    using Evmeria.Mobile.Core.Helpers;
    using Evmeria.Mobile.Core.Interfaces;
    using Microsoft.Maui;
    using Microsoft.Maui.Graphics;
    using Microsoft.Maui.Graphics.Platform;

    /// <summary>
    /// Mvvm Base class for all mobile viewmodel implementations.
    /// </summary>
    public abstract class MobileViewModelBase : Evmeria.Core.Mvvm.ViewModelBase
    {
        /// <summary>
        /// The device communicator service.
        /// </summary>
        protected readonly IDeviceCommunicatorService _deviceCommunicatorService;

        /// <summary>
        /// Interface to the navigation service.
        /// </summary>
        protected readonly INavigationService _navigationService;
        private Color? _primaryButtonColor;
        private Color _primaryColor;
        private Color _secondaryColor;
        private Color _tertiaryColor;

        private Color? _primaryBackgroundColor;
        private Color? _secondaryBackgroundColor;

        /// <summary>
        /// Gets or sets the application primary color.
        /// </summary>
        public Color PrimaryColor
        {
            get => _primaryColor;
            set => SetProperty(ref _primaryColor, value);
        }

        /// <summary>
        /// Gets or sets the application secondary color.
        /// </summary>
        public Color SecondaryColor
        {
            get => _secondaryColor;
            set => SetProperty(ref _secondaryColor, value);
        }

        /// <summary>
        /// Gets or sets the application tertiary color.
        /// </summary>
        public Color TertiaryColor
        {
            get => _tertiaryColor;
            set => SetProperty(ref _tertiaryColor, value);
        }

        /// <summary>
        /// Gets or sets the color of a primary button.
        /// </summary>
        public Color PrimaryButtonColor
        {
            get => _primaryButtonColor!;
            set => SetProperty(ref _primaryButtonColor, value);
        }

        /// <summary>
        /// Gets or sets the secondary color of button.
        /// </summary>
        public Color SecondaryButtonColor
        {
            get => _secondaryButtonColor!;
            set => SetProperty(ref _secondaryButtonColor, value);
        }

        /// <summary>
        /// Gets or sets the tertiary color of button.
        /// </summary>
        public Color TertiaryButtonColor
        {
            get => _tertiaryButtonColor!;
            set => SetProperty(ref _tertiaryButtonColor, value);
        }


        /// <summary>
        /// Gets or sets a color of primary background color.
        /// </summary>
        public Color PrimaryBackgroundColor
        {
            get => _primaryBackgroundColor!;
            set => SetProperty(ref _primaryBackgroundColor, value);
        }

        /// <summary>
        /// Gets or sets a color of secondary background color.
        /// </summary>
        public Color SecondaryBackgroundColor
        {
            get => _secondaryBackgroundColor!;
            set => SetProperty(ref _secondaryBackgroundColor, value);
        }

        private Color? _secondaryButtonColor;
        private Color? _tertiaryButtonColor;



        /// <summary>
        /// Initializes a new instance of the <see cref="MobileViewModelBase"/> class.
        /// </summary>
        public MobileViewModelBase()
        {
            _navigationService = DependencyLocator.GetInstance<INavigationService>();
            _deviceCommunicatorService = DependencyLocator.GetInstance<IDeviceCommunicatorService>();
            _primaryColor = ResourceHelper.PrimaryColor;
            _secondaryColor = ResourceHelper.SecondaryColor;
            _tertiaryColor = ResourceHelper.TertiaryColor;
        }
    }
}
