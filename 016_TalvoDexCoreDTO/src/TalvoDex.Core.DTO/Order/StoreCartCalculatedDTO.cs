/*
 * Describes the result of calculating a cart and the request that triggers it.
 * StoreCartCalculatedRequestDTO carries a StoreCartDTO in. StoreCartCalculatedDTO comes back with
 * priced lines, subtotals, balance and minimum-order amounts, user messages and distributor
 * settings. Each decimal amount has its own formatted string, filled separately. Every collection
 * and nested object is created empty, so a fresh result can be read without null checks.
 */
using Evmeria.Core.Api;
using TalvoDex.Core.DTO;
using TalvoDex.Core.Shared.Enums;
using System;
using System.Collections.Generic;
using static System.Net.Mime.MediaTypeNames;

namespace TalvoDex.Core.DTO
{
    /// <summary>
    /// Distributor settings returned with a calculated cart; the Allow flags switch coupon,
    /// positive-balance, bonus-gift and dispatch-scheduler features on or off, and all default to
    /// false.
    /// </summary>
    [Serializable]
    public class StoreCartCalculatedDistributorInformationDTO
    {
        public string DistributorReferenceCode { get; set; }
        public string Title { get; set; }
        public bool AllowCoupon { get; set; }
        public bool AllowPositiveBalance { get; set; }
        public bool AllowBonusGift { get; set; }
        public bool AllowDispatchScheduler { get; set; }
        public string LogoFullUrl { get; set; }

        public string DeliveryMessage { get; set; }
    }

    public class StoreCartCalculatedDTO
    {
        public Guid Id { get; set; }

        /// <summary>
        /// ClientCartId is the string id from the incoming StoreCartDTO, kept apart from the Guid
        /// Id.
        /// </summary>
        public string ClientCartId { get; set; }

        /// <summary>
        /// PositiveBalanceAmount and MinimumOrderAmount each have a matching formatted string that
        /// is not derived from them here.
        /// </summary>
        public decimal PositiveBalanceAmount { get; set; }

        public string PositiveBalanceAmountFormatted { get; set; }

        public decimal MinimumOrderAmount { get; set; }

        public string MinimumOrderAmountFormatted { get; set; }

        public List<StoreCartUiUserMessageDTO> UIMessageUserCollection { get; set; } = new List<StoreCartUiUserMessageDTO>();

        public OrderSubtotalsDTO SubTotals { get; set; } = new OrderSubtotalsDTO();

        public List<StoreItemCartCalculatedDTO> StoreItemCartCollection { get; set; } = new List<StoreItemCartCalculatedDTO>();

        /// <summary>
        /// A second list of priced lines with the same type as StoreItemCartCollection, kept apart
        /// so the two sets are not mixed.
        /// </summary>
        public List<StoreItemCartCalculatedDTO> StoreOldItemCartCollection { get; set; } = new List<StoreItemCartCalculatedDTO>();

        public StoreCartCalculatedDistributorInformationDTO DistributorInformation { get; set; } = new StoreCartCalculatedDistributorInformationDTO();
    }
}

namespace TalvoDex.Core.DTO
{
    /// <summary>
    /// Sends a whole StoreCartDTO as the payload for calculation.
    /// </summary>
    public class StoreCartCalculatedRequestDTO : QueryPersistableRequest<StoreCartDTO>
    { }
}
