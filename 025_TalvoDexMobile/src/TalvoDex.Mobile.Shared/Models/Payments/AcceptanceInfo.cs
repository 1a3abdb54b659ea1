/*
 * Carries a URL and an acceptance token returned by payment provider services.
 */
namespace TalvoDex.Mobile.Shared.Models.Payments
{
    public class AcceptanceInfo
    {
        public string Url { get; set; }
        public string AcceptanceToken { get; set; }
    }
}
