/*
 * Address lookup input: the customer id and a ShowIn string.
 */
using Evmeria.Core.Api;
using System;

namespace TalvoDex.Core.DTO
{
    public class GetAddressRequestDTO
    {
      public Guid CustomerId { get; set; }

      public string ShowIn { get; set; }

    }
}
