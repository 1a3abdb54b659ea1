/*
 * Holds a customer's phone number and full name, used as default customer data.
 */
namespace OnlinePayments.Core.Configuration.Wompi;

public class WompiCustomerData
{
    public string PhoneNumber { get; set; }

    public string FullName { get; set; }
}
