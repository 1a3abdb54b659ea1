/*
 * Turns a customer address's reference code into the value to use, returning an empty string for a
 * null address, a null code, or a code equal to the pending-assignment placeholder.
 */
using TalvoDex.Core.DTO;
namespace TalvoDex.Mobile.Shared.Extensions.Customer
{
    public static class CustomerAddressExtensions
    {
        private const string _pendingReferenceCodeStr = "Cuenta por asignar";

        public static string GetEffectiveReferenceCode(this CustomerAddressInformationDTO customerAddress)
        {
            if (customerAddress == null || customerAddress.ReferenceCode == null)
                return string.Empty;

            // string.Equals(string) compares ordinally and is case-sensitive, so only an exact
            // match of the placeholder is blanked.
            if (customerAddress.ReferenceCode.Equals(_pendingReferenceCodeStr))
                return string.Empty;

            return customerAddress.ReferenceCode;
        }
    }
}
