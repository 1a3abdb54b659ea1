/*
 * Declares ParameterNavigator, a plain property bag with no logic. It groups login, contact,
 * checkout, payment, card, address, location, title and message values for callers to set and
 * read.
 */
using TalvoDex.Mobile.Entity;
using TalvoDex.Core.DTO;

namespace TalvoDex.Mobile.Services
{
    public class ParameterNavigator
    {
        public string User { get; set; }
        public string Pwd { get; set; }
        public bool IsMobile { get; set; }
        public string Email { get; set; }
        public string Mobile { get; set; }
        public bool IsCheckout { get; set; }
        public PaymentMethod PaymentMethod { get; set; }
        public CreditCardUI CreditCardUI { get; set; }
        /// <summary>
        /// Nullable selected address object, kept apart from the SelectedAddress string below.
        /// </summary>
        public CustomerAddressDTO? AddressSelected { get; set; }
        public string SelectedAddress { get; set; }
        public string Location { get; set; }
        public string? Title { get; set; }
        public string Message { get; set; }
    }
}
