/*
 * Sends a named event with parameters, sets a user id with parameters, or sets profile data.
 */
using TalvoDex.Mobile.Entity;

namespace TalvoDex.Mobile.Services
{
    public interface ICleverTapAnalyticsService
    {
        void TrackEvent(string eventId, AnalyticsParameters parameters);
        void SetUserId(string userId, AnalyticsParameters parameters);
        void SetProfile(AnalyticsParameters parameters);
    }
}
