using Evmeria.Core.IoC;
using Evmeria.Core.Shared.Properties;
using Evmeria.Mobile.Core.Interfaces;
using Microsoft.AppCenter.Crashes;

namespace Evmeria.Mobile.Core.Helpers
{
    /// <summary>
    /// Exception Handler Helper
    /// </summary>
    public static class ExceptionHandlerHelper
    {
        #region Properties

        /// <summary>
        /// Gets or sets the default display message
        /// </summary>
        public static string DefaultMessage { get; set; } = Resources.Evmeria.DefaultErrorMessage;

        /// <summary>
        /// Gets or sets the default display title
        /// </summary>
        public static string DefaultTitle { get; set; } = Resources.Evmeria.DefaultErrorTitle;
        
        /// <summary>
        /// Gets or sets a value that indicates whether validates if should be display the exceptions
        /// </summary>
        public static bool DisplayException { get; set; } = false;

        #endregion

        #region Private

        private static readonly IDeviceCommunicatorService _deviceCommunicatorService;

        #endregion

        #region Constructors

        /// <summary>
        /// Initialize a <see cref="ExceptionHandlerHelper"/> instance
        /// </summary>
        static ExceptionHandlerHelper()
        {
            _deviceCommunicatorService = DependencyLocator.GetInstance<IDeviceCommunicatorService>();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Tracks the receibed <see cref="Exception"/>
        /// </summary>
        /// <param name="exception">Exception</param>
        public static void TrackException(Exception exception) =>
            Crashes.TrackError(exception, new Dictionary<string, string> { { "ExceptionHandlerHelper", "TrackException" } });

        /// <summary>
        /// Handles the received <see cref="Exception"/>
        /// </summary>
        /// <param name="exception">Exception</param>
        public static void HandleException(Exception exception)
        {
            TrackException(exception);
            //Displays the message to user
            _deviceCommunicatorService.DisplayAlertAsync(DefaultTitle, DisplayException ? DefaultMessage + " " + exception.Message : DefaultMessage);

        }

        #endregion
    }
}
