/*
 * An ObservableList of ApplicableCouponDTO items that can be created empty or filled from any
 * sequence of coupons.
 */
using Evmeria.Core.Mvvm;
using TalvoDex.Core.DTO;
using System.Collections.Generic;

namespace TalvoDex.Mobile.Entity
{
    public class AvaliableCouponCollection : ObservableList<ApplicableCouponDTO>
    {
        public AvaliableCouponCollection() : base() { }
        public AvaliableCouponCollection(IEnumerable<ApplicableCouponDTO> collection) : base(collection) { }
    }
}
