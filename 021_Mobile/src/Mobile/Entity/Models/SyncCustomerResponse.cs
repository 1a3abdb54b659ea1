/*
 * Outcome of a customer sync: a success flag, a message and the active customer information.
 */
using TalvoDex.Core.DTO;

namespace TalvoDex.Mobile.Entity
{
    public class SyncCustomerResponse
    {
        public bool Success { get; set; }
        public string Message { get; set; }
        public CustomerActiveInformationDTO CustomerActiveInformation { get; set; }
    }
}
