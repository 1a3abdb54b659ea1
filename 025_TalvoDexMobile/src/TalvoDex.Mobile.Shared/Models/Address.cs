/*
 * Pairs a customer address record with a flag marking whether it is selected.
 */
using TalvoDex.Core.DTO;

namespace TalvoDex.Mobile.Shared.Models
{
    public class Address
    {
        #region Properties
        public bool IsSelected { get; set; }
        public CustomerAddressDTO CustomerAddress { get; set; }
        #endregion
    }
}
