/*
 * View model for a screen that lists the sales advisors related to the cached customer and lets
 * the user call one of them or rate one. When the view appears, it runs the base appearing logic
 * and then loads the sellers into SalesAdvisor. If that fails, the second delegate given to
 * ExcecuteFuncAsync reports the exception and pops the page. Rating takes two commands in order:
 * ShowRatingPopupCommand stores the chosen seller and opens the popup, then RatingCommand builds a
 * save request from that stored seller plus the base class's Comments and Rating and hands it to
 * RateAsync.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Evmeria.Core.Api;
using Evmeria.Core.Mvvm;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.ApplicationModel.Communication;
using Microsoft.Maui.Controls;
using TalvoDex.Core.DTO;
using TalvoDex.Core.DTO.Entity;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Core.Shared.Enums;
using TalvoDex.Mobile.Resources;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Services.Extensions;
using TalvoDex.Mobile.Shared.Helpers;

namespace TalvoDex.Mobile.Shared.ViewModels
{
    internal class SalesAdvisorViewModel : RatingViewModelBase
    {
        private readonly ICustomerCacheService _customerCacheService;
        private readonly ICustomerActiveInformationService _customerActiveInformationService;

        public ICommand PhoneNumberCommand { get; }
        public ICommand RatingCommand { get; }
        public ICommand ShowRatingPopupCommand { get; }

        private ObservableList<CustomerInformationSellerRelatedDTO> _salesAdvisor = new();
        public ObservableList<CustomerInformationSellerRelatedDTO> SalesAdvisor
        {
            get => _salesAdvisor;
            set => SetProperty(ref _salesAdvisor, value);
        }

        /// <summary>
        /// Seller picked when the rating popup was last opened. It starts as an empty DTO, so a
        /// rating sent before any popup has opened would carry that DTO's default SellerId.
        /// </summary>
        private CustomerInformationSellerRelatedDTO _customerInformationSellerToRating = new CustomerInformationSellerRelatedDTO();

        public SalesAdvisorViewModel(ICustomerCacheService customerCacheService, ICustomerActiveInformationService customerActiveInformationService, IRatingService ratingService) : base(ratingService)
        {
            _customerCacheService = customerCacheService;
            _customerActiveInformationService = customerActiveInformationService;

            // Command<T> passes the view's command parameter, which is the tapped seller row, to
            // the handler.
            PhoneNumberCommand = new Command<CustomerInformationSellerRelatedDTO>(OpenPhoneNumber);
            ShowRatingPopupCommand = new Command<CustomerInformationSellerRelatedDTO>(ShowRatingPopupExecute);
            RatingCommand = new Command(async () => await RatingAsync());

            // These seller-specific texts fill the rating popup that the base class shows.
            Title = AppResources.SalesAdvisor_Title;
            RatingPopupTextLabel = AppResources.Rating_SalesAdvisor_RatingPopupTextLabel;
            RatingPopupCommentsTextLabel = AppResources.Rating_SalesAdvisor_RatingPopupCommentsTextLabel;
            RatingPopupButtonText = AppResources.Rating_SalesAdvisor_RatingPopupButtonText;
            RatingPopupCloseButtonText = AppResources.Rating_SalesAdvisor_RatingPopupCloseButtonText;
        }

        public override Task OnViewAppearingAsync()
        {
            return ExcecuteFuncAsync(async () =>
                                            {
                                                await base.OnViewAppearingAsync();
                                                await FetchSellerInformationAsync();
                                            },
                                            async ex =>
                                            {
                                                ExceptionHandlerHelper.HandleConnectionException(ex);
                                                await _navigationService.PopAsync();
                                            });
        }

        private async Task FetchSellerInformationAsync()
        {
            var customer = _customerCacheService.Get();

            // The cached customer's id scopes the request to that customer's related sellers.
            var response = await _customerActiveInformationService.GetAllSellerRelatedAsync(new CustomerInformationSellerRelatedRequestDTO
            {
                CustomerId = customer.BasicInformation.Id
            });

            // When the response is not valid, the previous list stays. When it is valid, the list
            // is replaced with a new ObservableList, so SetProperty can raise the change.
            if (response.IsValidResponse())
                SalesAdvisor = new ObservableList<CustomerInformationSellerRelatedDTO>(response.Data.Payload.Entity.RelatedSellers);
        }

        private void OpenPhoneNumber(CustomerInformationSellerRelatedDTO sellerInformation)
        {
            try
            {
                // Any exception from the dialer, such as a missing number or an unsupported
                // device, is caught and ignored, so the tap simply does nothing.
                PhoneDialer.Open(sellerInformation.PhoneNumber);
            }
            catch (ArgumentNullException)
            {
            }
            catch (FeatureNotSupportedException)
            {
            }
            catch (Exception)
            {
            }
        }

        private async Task RatingAsync()
        {
            await ExcecuteFuncAsync(
                async () =>
                {
                    var customer = _customerCacheService.Get();
                    // With no cached customer, nothing is sent and no message is shown.
                    if (customer == null)
                        return;

                    // The base class's ValidateDataAsync decides whether the entered rating may be
                    // submitted; when it returns false, the method stops.
                    if (!await ValidateDataAsync())
                        return;

                    // EntityType is sent as the enum member's name. If Rating is fractional,
                    // Convert.ToInt32 rounds to the nearest whole number with ties going to even,
                    // so 3.5 becomes 4 and 2.5 becomes 2.
                    var ratingSaveResquest = new RatingSaveRequestDTO
                    {
                        Entity = new RatingSaveDTO
                        {
                            CustomerId = customer.BasicInformation.Id,
                            EntityId = _customerInformationSellerToRating.SellerId,
                            EntityType = RatingEntityTypeEnum.Seller.ToString(),
                            Comment = Comments,
                            Score = Convert.ToInt32(Rating)
                        }
                    };

                    await RateAsync(ratingSaveResquest);
                },
                ExceptionHandlerHelper.HandleConnectionException);
        }

        private void ShowRatingPopupExecute(CustomerInformationSellerRelatedDTO customerInformationSellerDTO)
        {
            ExcecuteFunc(() =>
                            {
                                // The seller is stored before the popup opens, so the later
                                // RatingCommand targets this seller.
                                _customerInformationSellerToRating = customerInformationSellerDTO;
                                ShowRatingPopup();
                            });
        }
    }
}
