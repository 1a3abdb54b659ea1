/*
 * Lists payment providers; Undefined is zero, so it is the enum's default value.
 */
namespace TalvoDex.Mobile.Shared.Models.Payments
{
    public enum PaymentProvider
    {
        Undefined = 0,
        Paymentez = 1,
        /// <summary>
        /// Takes the implicit value 2.
        /// </summary>
        Wompi
    }
}
