/*
 * Checkout inputs gathered for a purchase: the chosen address, the checkouts, payroll discount
 * consent, an optional policies id and the formatted total.
 */
using TalvoDex.Core.DTO;
using System;

namespace TalvoDex.Mobile.Entity
{
    public class PurchaseOrderInformationUI
    {
        public CustomerAddressInformationDTO SelectedAddress { get; set; }

        public CheckoutInformationUICollection Checkouts { get; set; }

        public bool AcceptPayrollDiscount { get; set; }
        public Guid? AcceptancePoliciesId { get; set; }
        public string TotalFormatted { get; set; }
    }
}
