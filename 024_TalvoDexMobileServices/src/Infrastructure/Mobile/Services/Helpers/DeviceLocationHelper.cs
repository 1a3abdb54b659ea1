/*
 * Wraps the MAUI geolocation and geocoding calls so that callers get a LocationResponse rather
 * than an exception. GetLocationAsync races a fresh fix against a timeout, then falls back to the
 * last known location under the same timeout. GetLocationByAddress geocodes an address and keeps
 * the first match. Any thrown exception becomes Successful = false, carrying its full message.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Evmeria.Core.Extensions;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices.Sensors;
using TalvoDex.Mobile.Entity;

namespace TalvoDex.Mobile.Services.Helpers;

public static class DeviceLocationHelper
{
    /// <summary>
    /// timeOut is in milliseconds, because it is passed to Task.Delay(int). Each stage waits up to
    /// that long, so a call can take about 2 × timeOut. A task that loses the race is not
    /// cancelled.
    /// </summary>
    public static async Task<LocationResponse> GetLocationAsync(int timeOut)
    {
        try
        {
            var location = Geolocation.GetLocationAsync();

            // WhenAny returns whichever task finishes first, so Result does not block here. A fix
            // that faulted is rethrown by Result wrapped in AggregateException, which only the
            // final catch handles.
            if (await Task.WhenAny(location, Task.Delay(timeOut)) == location)
                return new LocationResponse() { Successful = true, Location = location.Result };

            // This runs only after the fresh fix has failed to finish within timeOut.
            var lastKnownLocation = Geolocation.GetLastKnownLocationAsync();
            if (await Task.WhenAny(lastKnownLocation, Task.Delay(timeOut)) == lastKnownLocation)
                return new LocationResponse() { Successful = true, Location = lastKnownLocation.Result };

            // Reached only when neither lookup finished in time.
            return new LocationResponse() { Successful = false, Message = "No se pudo obtener la ubicación del dispositivo." };
        }
        catch (FeatureNotSupportedException fnsEx)
        {
            return new LocationResponse() { Successful = false, Message = fnsEx.GetFullExceptionMessage() };
        }
        catch (FeatureNotEnabledException fneEx)
        {
            return new LocationResponse() { Successful = false, Message = fneEx.GetFullExceptionMessage() };
        }
        catch (PermissionException pEx)
        {
            return new LocationResponse() { Successful = false, Message = pEx.GetFullExceptionMessage() };
        }
        catch (Exception ex)
        {
            return new LocationResponse() { Successful = false, Message = ex.GetFullExceptionMessage() };
        }
    }

    public static async Task<LocationResponse> GetLocationByAddress(string address)
    {
        try
        {
            // When there is no match, location is null but Successful is still true, so callers
            // must check Location.
            var location = (await Geocoding.GetLocationsAsync(address))?.FirstOrDefault();
            return new LocationResponse() { Successful = true, Location = location };

        }
        catch (FeatureNotSupportedException fnsEx)
        {
            return new LocationResponse() { Successful = false, Message = fnsEx.GetFullExceptionMessage() };
        }
        catch (FeatureNotEnabledException fneEx)
        {
            return new LocationResponse() { Successful = false, Message = fneEx.GetFullExceptionMessage() };
        }
        catch (PermissionException pEx)
        {
            return new LocationResponse() { Successful = false, Message = pEx.GetFullExceptionMessage() };
        }
        catch (Exception ex)
        {
            return new LocationResponse() { Successful = false, Message = ex.GetFullExceptionMessage() };
        }
    }
}
