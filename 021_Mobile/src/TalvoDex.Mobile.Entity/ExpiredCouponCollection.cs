/*
 * An ObservableList of ExpiredCouponDTO items that can be created empty or filled from any
 * sequence of coupons.
 */
using Evmeria.Core.Mvvm;
using TalvoDex.Core.DTO;
using System.Collections.Generic;

namespace TalvoDex.Mobile.Entity
{
    public class ExpiredCouponCollection : ObservableList<ExpiredCouponDTO>
    {
        public ExpiredCouponCollection() : base() { }
        public ExpiredCouponCollection(IEnumerable<ExpiredCouponDTO> collection) : base(collection) { }
    }
}
