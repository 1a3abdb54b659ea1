/*
 * Holds only an identification string and serves as the result type of the certificate query.
 */
namespace TalvoDex.Core.DTO
{
    public class CustomerBusinessCertificateDTO
    {
        public string Identification { get; set; }
    }
}
