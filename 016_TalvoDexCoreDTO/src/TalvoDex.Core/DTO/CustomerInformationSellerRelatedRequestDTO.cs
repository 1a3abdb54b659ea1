/*
 * Request body holding only the Guid of the customer whose seller-related information is asked
 * for.
 */
using System;

namespace TalvoDex.Core.DTO
{
    public class CustomerInformationSellerRelatedRequestDTO
    {
        public Guid CustomerId { get; set; }
    }
}
