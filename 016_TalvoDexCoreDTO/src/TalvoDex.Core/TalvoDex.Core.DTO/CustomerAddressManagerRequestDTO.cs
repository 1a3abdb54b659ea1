/*
 * Request naming a customer and a list of branch office ids. The list stays null until assigned,
 * and the two flags default to false when not set.
 */
using System;
using System.Collections.Generic;

namespace TalvoDex.Core.DTO
{
    public class CustomerAddressManagerRequestDTO
    {
        public Guid CustomerId { get; set; }
        public List<Guid> BranchOfficeIdCollection { get; set; }
        public bool IncludePositiveBalance { get; set; }
        public bool IncludeEcommerceBranchOffices { get; set; }
    }
}
