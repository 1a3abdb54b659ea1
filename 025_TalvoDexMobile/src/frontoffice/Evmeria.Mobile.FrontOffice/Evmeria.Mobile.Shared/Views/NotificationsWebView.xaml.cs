/*
 * Shows a notification's HTML in a web view, reloading it each time the view model broadcasts the
 * selected-notification message.
 */
using TalvoDex.Mobile.Services.Constants;
using TalvoDex.Mobile.Shared.ViewModels;

namespace TalvoDex.Mobile.Shared.Views;

public partial class NotificationsWebView
{
    public NotificationsWebView()
    {
        InitializeComponent();

        // Content loads only when this message arrives; the constructor itself never calls the
        // loader.
        MessagingCenter.Subscribe<NotificationsWebViewModel>(this, Variables.SelectedNotification, (sender) =>
        {
            LoadNotificationContent();
        });
    }

    private void LoadNotificationContent()
    {
        Thread.Sleep(200);

        var viewmodel = GetViewModel<NotificationsWebViewModel>();
        var source = new HtmlWebViewSource();
        source.Html = viewmodel.HtmlContent;
        uxNotificationsWebView.Source = source;
    }
}
