/*
 * Holds the result of validating several carts together: each cart's calculated result, combined
 * totals, and a combined list of priced lines.
 */
using Evmeria.Core.Api;
using TalvoDex.Core.DTO;
using System;
using System.Collections.Generic;

namespace TalvoDex.Core.DTO
{
    [Serializable]
    public class StoreCartGroupCalculatedDTO
    {
        public List<StoreCartCalculatedDTO> StoreCartCollection { get; set; } = new List<StoreCartCalculatedDTO>();

        /// <summary>
        /// Totals and ItemCollection are separate from the per-cart values in StoreCartCollection
        /// and are not summed here.
        /// </summary>
        public OrderSubtotalsDTO Totals { get; set; } = new OrderSubtotalsDTO();

        public List<StoreItemCartCalculatedDTO> ItemCollection { get; set; } = new List<StoreItemCartCalculatedDTO>();
    }
}
