/*
 * Cart grouped for one order and one user. It holds the acceptance policies, customer and audit
 * information, cart items and markings, and per-distributor dispatch, discount, coupon and payment
 * data, plus two promotion flags. Every nested object and list is created when the object is
 * built, so a new instance has no null members until a setter assigns one. [Serializable] matters
 * only to serializers that honour it, such as BinaryFormatter, which also requires each held type
 * to be serializable.
 */
using System;
using System.Collections.Generic;

namespace TalvoDex.Core.DTO
{
    [Serializable]
    public class GroupStoreCartDTO
	{
		#region Propiedades
		public Guid OrderId { get; set; }

		/// <summary>
		/// ClientCartId is a string, unlike the Guid ids around it.
		/// </summary>
		public string ClientCartId { get; set; }

		public Guid UserId { get; set; }

		public StoreCartAcceptanPoliciesDTO AcceptancePolicies { get; set; } = new StoreCartAcceptanPoliciesDTO();

		public StoreCartCustomerInformationDTO CustomerInformation { get; set; } = new StoreCartCustomerInformationDTO();

		public StoreCartAuditInformationDTO AuditInformation { get; set; } = new StoreCartAuditInformationDTO();

		public List<StoreItemCartDTO> ItemCollection { get; set; } = new List<StoreItemCartDTO>();
		public List<StoreCartMarkingDTO> StoreMarkingCollection { get; set; } = new List<StoreCartMarkingDTO>();
		/// <summary>
		/// Each entry names its distributor through DistributorReferenceCode. These lists do not
		/// stop two entries for the same distributor.
		/// </summary>
		public List<DistributorDispatchInformationDTO> DispatchDataCollection { get; set; } = new List<DistributorDispatchInformationDTO>();
		public List<DistributorDiscountsAppliedToOrderDTO> DiscountDataCollection { get; set; } = new List<DistributorDiscountsAppliedToOrderDTO>();
		public List<DistributorCouponInformationDTO> CouponDataCollection { get; set; } = new List<DistributorCouponInformationDTO>();
		public List<DistributorPaymentInformationDTO> PaymentDataCollection { get; set; } = new List<DistributorPaymentInformationDTO>();
		public bool ApplyPromotion { get; set; }
		public bool ShowPromotionUIMessage { get; set; }
		#endregion
	}
}
