/*
 * Plain carrier of a product's identifiers, name, chosen quantity, kit component selections and
 * limits, plus an IsEdit flag; it has no behaviour.
 */
using TalvoDex.Core.DTO;
using System;
using System.Collections.Generic;

namespace TalvoDex.Mobile.Entity
{
    public class ProductInformationUI
    {
        public Guid InternalId { get; set; }
        public Guid ProductBranchOfficeId { get; set; }
        public string Name { get; set; }
        public double ItemQuantity { get; set; }
        public IEnumerable<KitComponentItem?> KitComponentItems { get; set; }
        public bool IsEdit { get; set; }
        public int MaxQuantity { get; set; }
        public int CustomerLimit { get; set; }
    }
}
