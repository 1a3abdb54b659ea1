/*
 * Shows one notification as HTML. The notification arrives through navigation parameters, and
 * NavigateParameters sets the title from Extra1. It keeps the DTO and gzip-decompresses Content
 * into HtmlContent. Finally it broadcasts a MessagingCenter message with itself as sender under
 * the SelectedNotification key.
 */
using Evmeria.Core.Extensions;
using Evmeria.Core.Mvvm;
using Evmeria.Mobile.Core;
using TalvoDex.Core.DTO.Entity;
using TalvoDex.Mobile.Services.Constants;

namespace TalvoDex.Mobile.Shared.ViewModels
{
    public class NotificationsWebViewModel : MobileViewModelBase
    {
        private NotificationsByCustomerDTO _selectedNotification = new NotificationsByCustomerDTO();
        private string _htmlContent;

        public NotificationsWebViewModel() : base()
        {
        }

        public override void NavigateParameters(INavigationParameters navigationParameters)
        {
            var notification = navigationParameters.GetValue<NotificationsByCustomerDTO>(Variables.SelectedNotification);
            Title = notification.Extra1;
            SelectedNotification = notification;
            // Content must hold gzip-compressed text; the sending view model copies it unchanged
            // from the detail service response.
            HtmlContent = notification.Content.DeCompress(CompressionType.Gzip);

            // Sent after HtmlContent is set, so a subscriber reading the sender already sees the
            // decompressed HTML.
            MessagingCenter.Send(this, Variables.SelectedNotification);
        }

        public NotificationsByCustomerDTO SelectedNotification
        {
            get => _selectedNotification;
            set => SetProperty(ref _selectedNotification, value);
        }

        public string HtmlContent
        {
            get => _htmlContent;
            set => SetProperty(ref _htmlContent, value);
        }
    }
}
