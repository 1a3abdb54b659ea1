/*
 * Holds a shipping address with recipient name and phone, used as a system definition's default.
 */
namespace OnlinePayments.Core.Configuration.Wompi;

public class WompiShippingAddress
{
    public string AddressLine1 { get; set; }

    public string Country { get; set; }

    public string Region { get; set; }

    public string City { get; set; }

    public string Name { get; set; }
    
    public string PhoneNumber { get; set; }
}
