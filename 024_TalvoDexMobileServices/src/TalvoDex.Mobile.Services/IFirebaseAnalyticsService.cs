/*
 * Sends a named event with parameters and sets a user id. It also exposes two Parameters objects,
 * Events and Parameters.
 */
using Evmeria.Core.Shared;
using TalvoDex.Mobile.Entity;

namespace TalvoDex.Mobile.Services
{
    public interface IFirebaseAnalyticsService
    {
        void TrackEvent(string eventId, AnalyticsParameters parameters);
        void SetUserId(string userId, AnalyticsParameters parameters);
        Parameters Events { get; }
        Parameters Parameters { get; }
    }
}
