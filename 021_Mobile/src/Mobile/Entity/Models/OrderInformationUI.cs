/*
 * Display models for an order's summary, its items and its tracking steps, with many fields
 * wrapped as LabelInformationUI values for binding. OrderInformationUICollection holds the
 * summaries in an observable list. HasOptions is the only derived member, and it is true when the
 * command list is set and non-empty.
 */
using Evmeria.Core.Mvvm;
using Microsoft.Maui.Graphics;
using TalvoDex.Core.DTO;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TalvoDex.Mobile.Entity
{
    public class OrderInformationUI
    {
        public Guid OrderId { get; set; }
        public LabelInformationUI OrderNumber { get; set; }
        public LabelInformationUI Date { get; set; }
        public LabelInformationUI OrderAmount { get; set; }
        public LabelInformationUI DeliveryAmount { get; set; }
        public LabelInformationUI TotalDiscount { get; set; }
        public LabelInformationUI TotalAmount { get; set; }
        public LabelInformationUI InvoiceAmount { get; set; }
        public LabelInformationUI OrderStatus { get; set; }
        public LabelInformationUI PaymentMethod { get; set; }

        /// <summary>
        /// Controls whether the credit card label shows; CreditCardType and CreditCardNumber are
        /// plain strings displayed alongside it.
        /// </summary>
        public bool CreditCardInfoLabelVisible { get; set; }
        public string CreditCardType { get; set; }
        public string CreditCardNumber { get; set; }

        public LabelInformationUI ShipmentPlace { get; set; }
        public LabelInformationUI Address { get; set; }
        public LabelInformationUI CustomerAccount { get; set; }
        public LabelInformationUI SalesArea { get; set; }
        public LabelInformationUI AdvisorName { get; set; }
        public LabelInformationUI AdvisorPhoneNumber { get; set; }

        public LabelInformationUI TransporterName { get; set; }
        public LabelInformationUI VehiclePlate { get; set; }

        public bool QualifyTransporter { get; set; }

        public List<AvailableCommandByUIModuleSummaryDTO> AvailableCommandByUIModules { get; set; }

        public List<ExternalOrderDetailDTO> ExternalOrderDetails { get; set; }
        public List<ExternalOrderTrackingDTO> ExternalOrderStatuses { get; set; }

        /// <summary>
        /// Uses the local OrderType enum, in which TalvoDex and TalvoDexBackOffice alias Standard
        /// and External.
        /// </summary>
        public OrderType OrderType { get; set; }

        public LabelInformationUI DistributorName { get; set; }

        /// <summary>
        /// The null check runs before Any, so a summary built without commands reports no options
        /// instead of throwing.
        /// </summary>
        public bool HasOptions =>
            AvailableCommandByUIModules != null
            && AvailableCommandByUIModules.Any();
    }

    public class OrderInformationItemUI
    {
        public LabelInformationUI Name { get; set; }

        /// <summary>
        /// The raw price is kept beside its formatted label, so code can compare or compute without
        /// parsing text; NewPrice follows the same pattern.
        /// </summary>
        public decimal Price { get; set; }
        public LabelInformationUI PriceFormatted { get; set; }

        public decimal NewPrice { get; set; }
        public LabelInformationUI NewPriceFormatted { get; set; }
        public LabelInformationUI Quantity { get; set; }
        public LabelInformationUI TotalAmount { get; set; }
        public LabelInformationUI DeliveryBy { get; set; }
        public List<OrderDetailComponentSummaryCardDTO> Components { get; set; }
        /// <summary>
        /// Set separately from Components; this class does not derive it from the list.
        /// </summary>
        public bool HasComponents { get; set; }
        public LabelInformationUI UnitMeasure { get; set; }
    }

    public class OrderInformationTrackingUI
    {
        public LabelInformationUI StatusName { get; set; }
        /// <summary>
        /// The raw date is kept alongside its formatted label.
        /// </summary>
        public DateTime StatusDate { get; set; }
        public LabelInformationUI StatusDateFormatted { get; set; }
        public LabelInformationUI StatusDescription { get; set; }
    }

    /// <summary>
    /// Observable list of order summaries; the second constructor seeds it from any sequence.
    /// </summary>
    public class OrderInformationUICollection : ObservableList<OrderInformationUI>
    {
        public OrderInformationUICollection() { }

        public OrderInformationUICollection(IEnumerable<OrderInformationUI> collection)
            : base(collection) { }
    }
}
