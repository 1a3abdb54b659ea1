/*
 * Memberless class used as the type argument of OpenInvoiceCustomerRequestDTO.
 */
namespace TalvoDex.Core.DTO
{
    public class OpenInvoiceCustomerDTO
    {
    }
}
