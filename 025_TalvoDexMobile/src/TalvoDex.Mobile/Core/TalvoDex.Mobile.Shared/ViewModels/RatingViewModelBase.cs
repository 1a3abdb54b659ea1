/*
 * Holds the state and steps of a rating popup that derived view models drive. A subclass calls
 * ShowRatingPopup to clear Rating and Comments and open the popup. It then calls ValidateDataAsync
 * and, only if that returns true, RateAsync. RateAsync closes the popup, saves the request through
 * the rating service and shows a success or error alert, returning whether the save was accepted.
 * Nothing in this class assigns the label and button text properties; it only stores them for the
 * view to bind.
 */
using Evmeria.Core.FrontOffice.Interfaces;
using Evmeria.Mobile.Core;
using Evmeria.Mobile.Core.Interfaces;
using Microsoft.Maui.Controls;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Services.Extensions;
using System.Threading.Tasks;
using System.Windows.Input;
using TalvoDex.Mobile.Resources;
using Evmeria.Core.Extensions;
using Evmeria.Core.Api;
using System;

namespace TalvoDex.Mobile.Shared.ViewModels
{
    internal class RatingViewModelBase : PlatformViewModelBase
    {
        /// <summary>
        /// Protected so derived view models can call the rating service beyond the single save done
        /// in RateAsync.
        /// </summary>
        protected readonly IRatingService _ratingService;

        private decimal _rating;
        public decimal Rating
        {
            get { return _rating; }
            set { SetProperty(ref _rating, value); }
        }

        private string _comments;
        public string Comments
        {
            get { return _comments; }
            set { SetProperty(ref _comments, value); }
        }

        private bool _isOpenRatingPopup;
        public bool IsOpenRatingPopup
        {
            get { return _isOpenRatingPopup; }
            set { SetProperty(ref _isOpenRatingPopup, value); }
        }

        private string _ratingPopupTextLabel;
        public string RatingPopupTextLabel
        {
            get { return _ratingPopupTextLabel; }
            set { SetProperty(ref _ratingPopupTextLabel, value); }
        }

        private string _ratingPopupCommentsTextLabel;
        public string RatingPopupCommentsTextLabel
        {
            get { return _ratingPopupCommentsTextLabel; }
            set { SetProperty(ref _ratingPopupCommentsTextLabel, value); }
        }

        private string _ratingPopupButtonText;
        public string RatingPopupButtonText
        {
            get { return _ratingPopupButtonText; }
            set { SetProperty(ref _ratingPopupButtonText, value); }
        }

        private string _ratingPopupCloseButtonText;
        public string RatingPopupCloseButtonText
        {
            get { return _ratingPopupCloseButtonText; }
            set { SetProperty(ref _ratingPopupCloseButtonText, value); }
        }

        public ICommand CloseRatingPopupCommand { get; }

        public RatingViewModelBase(IRatingService ratingService)
        {
            _ratingService = ratingService;
            CloseRatingPopupCommand = new Command(CloseRatingPopup);
        }

        #region Methods

        /// <summary>
        /// Returns true only when the response passes IsValidResponse. Either way the user sees one
        /// alert under the view model's Title before the method returns.
        /// </summary>
        protected async Task<bool> RateAsync(RatingSaveRequestDTO request)
        {
            // The popup is closed before the save whatever the outcome, so after a failed save it
            // stays closed. Rating and Comments keep their values until ShowRatingPopup resets
            // them.
            IsOpenRatingPopup = false;

            bool success = false;
            Response<RatingSaveResponseDTO> response = await _ratingService.SaveAsync(request);

            if (response.IsValidResponse())
            {
                // The alert text comes from GetUserMessageWithWildcard, given the response, the
                // success resource and Environment.NewLine.
                string message = response.GetUserMessageWithWildcard(AppResources.Rating_SuccessMessage, Environment.NewLine);
                await _deviceCommunicatorService.PopupAlertAsync(Title, message);
                success = true;
            }
            else
            {
                // Same construction as the success branch, but with the error resource.
                string message = response.GetUserMessageWithWildcard(AppResources.Rating_ErrorMessage, Environment.NewLine);
                await _deviceCommunicatorService.PopupAlertAsync(Title, message);
            }

            return success;
        }

        /// <summary>
        /// Checks run in order and stop at the first failure, so at most one alert is shown.
        /// Because ShowRatingPopup resets Rating to 0, a Rating of 0 means no value was picked.
        /// Comments that are null, empty or only spaces, such as "  ", fail the second check.
        /// </summary>
        protected async Task<bool> ValidateDataAsync()
        {
            bool success = false;

            if (Rating == 0)
            {
                await _deviceCommunicatorService.PopupAlertAsync(Title, AppResources.Rating_ValidationMessage);
                return success;
            }

            if (Comments.IsNullOrWhiteSpace())
            {
                await _deviceCommunicatorService.PopupAlertAsync(Title, AppResources.Rating_CommentValidationMessage);
                return success;
            }

            return true;
        }

        /// <summary>
        /// Resets Rating and Comments before opening the popup so an earlier entry does not carry
        /// over. The 0 rating then makes ValidateDataAsync reject the form until the user picks a
        /// value.
        /// </summary>
        protected void ShowRatingPopup()
        {
            Rating = 0;
            Comments = string.Empty;
            IsOpenRatingPopup = true;
        }

        /// <summary>
        /// Bound through CloseRatingPopupCommand. Only hides the popup; the entered Rating and
        /// Comments are left as they are.
        /// </summary>
        protected void CloseRatingPopup()
        {
            IsOpenRatingPopup = false;
        }

        #endregion
    }
}
