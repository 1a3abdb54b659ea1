/*
 * Extends an order with user messages, coupon data, a currency format and marking purchases, and
 * gives each of these collections a non-null starting value so readers need no null check.
 */
using Evmeria.Core.Extensions;
using System.Collections.Generic;

namespace TalvoDex.Core.DTO
{
	public class PurchaseDTO : OrderDTO
	{
		public List<StoreCartUiUserMessageDTO> UIMessageUserCollection { get; set; } = new List<StoreCartUiUserMessageDTO>();

		public List<DistributorCouponInformationDTO> CouponDataCollection { get; set; } = new List<DistributorCouponInformationDTO>();
		public PurchaseDTO() : base()
		{
			MarkingPurchaseCollection = new MarkingPurchaseCollectionDTO();
		}
		public MarkingPurchaseCollectionDTO MarkingPurchaseCollection { get; set; }
		public string CurrencyFormat { get; set; }
	}
}
