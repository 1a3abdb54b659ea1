/*
 * Lets a signed-in user delete their account, with optional comments. After a Yes/No confirmation
 * it shows a loading overlay and calls the security service's unsubscribe request. A response with
 * no errors and a non-null payload confirms the deletion and runs the base class's log-off
 * process. Every other outcome shows a retry message. The overlay is hidden after the call, in the
 * error handler and in the last callback.
 */
using System.Windows.Input;
using Evmeria.Core.Api;
using Evmeria.Core.FrontOffice.Interfaces;
using Evmeria.Mobile.Core.Enums;
using Controls.UserDialogs.Maui;
using TalvoDex.Mobile.Services;

namespace TalvoDex.Mobile.Shared.ViewModels;

internal class DeleteAccountViewModel : SecureViewModelBase
{
    private string _comments;

    public DeleteAccountViewModel(ISecurityService securityService, IApplicationMonitoringService applicationMonitoringService,
        ICustomerCacheService customerCacheService)
        : base(securityService, applicationMonitoringService, customerCacheService)
    {
        DeleteAccountCommand = new Command(async () => await DeleteAccountAsync());
        Title = "Eliminar Cuenta";
    }

    private async Task DeleteAccountAsync()
    {
        await _deviceCommunicatorService.PopupAlertAsync("Cuenta", 
                                                         "Vas a eliminar tu cuenta, deseas continuar?",
                                                         "Aceptar",
                                                         "Cancelar",
                                                         AlertType.YesNo, async () =>
        {
            await ExcecuteFuncAsync(async () =>
            {
                // The black-masked overlay is shown before the request and must be cleared on each
                // exit; that is done at 228, 242 and 246.
                UserDialogs.Instance.ShowLoading("Un momento, estamos procesando tu solicitud.", global::Controls.UserDialogs.Maui.MaskType.Black);


                    var request = new UnsubscribeAccountRequest
                    {
                        Comments = Comments
                    };

                    var response = await _securityService.UnsubscribeAccountAsync(request);

                    UserDialogs.Instance.HideHud();

                    // Success needs both conditions; errors or a null payload fall to the retry
                    // message and the user stays signed in.
                    if (!response.Data.HasErrors && response.Data.Payload != null)
                    {
                        await _deviceCommunicatorService.PopupAlertAsync("Cuenta", "Tu cuenta se ha eliminado con exito!");
                        // Runs the base class's log-off only after the success alert.
                        await LogOffProcess();
                    }
                    else
                    {
                        await _deviceCommunicatorService.PopupAlertAsync("Cuenta", "Algo pasó al momento de eliminar tu cuenta, inténtalo de nuevo.");
                    }

            }, (ex) =>
            {
                // The error callback hides the overlay and shows the same retry text as a failed
                // response.
                UserDialogs.Instance.HideHud();
                _deviceCommunicatorService.PopupAlertAsync("Cuenta", "Algo pasó al momento de eliminar tu cuenta, inténtalo de nuevo.");
            }, () =>
            {
                // The last callback passed to ExcecuteFuncAsync also hides the overlay.
                UserDialogs.Instance.HideHud();
            });
        });
    }

    /// <summary>
    /// Bound to the view and sent as-is in the request; no check is made, so it may be null or
    /// empty.
    /// </summary>
    public string Comments
    {
        get { return _comments; }
        set { SetProperty(ref _comments, value); }
    }

    public ICommand DeleteAccountCommand { get; }
}
