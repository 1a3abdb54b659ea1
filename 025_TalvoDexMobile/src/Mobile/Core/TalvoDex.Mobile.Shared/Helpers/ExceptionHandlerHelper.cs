/*
 * Reports exceptions to App Center Crashes with a fixed property pair. The connection variant also
 * shows a Spanish warning popup through a device communicator service. That service is resolved
 * once in the static constructor, so it must be registered in DependencyLocator before the class
 * is first touched.
 */
using Evmeria.Core.IoC;
using Evmeria.Mobile.Core.Enums;
using Evmeria.Mobile.Core.Interfaces;
using Microsoft.AppCenter.Crashes;
using TalvoDex.Mobile.Shared.Resources;
using System;
using System.Collections.Generic;

namespace TalvoDex.Mobile.Shared.Helpers;
public static class ExceptionHandlerHelper
{
    private static readonly IDeviceCommunicatorService _deviceCommunicatorService;

    static ExceptionHandlerHelper()
    {
        _deviceCommunicatorService = DependencyLocator.GetInstance<IDeviceCommunicatorService>();
    }
    public static void HandleConnectionException(Exception exception)
    {
        Crashes.TrackError(exception, new Dictionary<string, string> { { "ExceptionHandlerHelper", "HandleConnectionException" } });
        // The popup call's returned task is not awaited, so this method returns before the alert
        // closes.
        _deviceCommunicatorService.PopupAlertAsync("Ups..", "Algo fallo al momento de procesar la solicitud, por favor intentalo nuevamente.", AlertType.Warning);
    }

    public static void HandleException(Exception exception)
    {
        // Only logs the error, with the same property pair as the connection handler, and shows
        // nothing to the user.
        Crashes.TrackError(exception, new Dictionary<string, string> { { "ExceptionHandlerHelper", "HandleConnectionException" } });
    }

}
