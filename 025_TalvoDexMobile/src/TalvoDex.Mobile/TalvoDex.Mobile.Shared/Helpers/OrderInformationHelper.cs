/*
 * Maps order DTOs into the UI models used by the order screens: order cards, order detail lines,
 * tracking steps and component lines. Each entry point is an overload picked at compile time by
 * the static type of its argument, with ICollection parameters for the app's own summary-card DTOs
 * and List parameters for external back-office DTOs. Every method projects with LINQ Select and
 * materializes with ToList, so each call returns a new list built at once. An empty input yields
 * an empty list, and a null input makes Select throw ArgumentNullException. Most displayed fields
 * become label/value pairs built by LabelInformationUIHelper from a resource caption followed by a
 * colon.
 */
using TalvoDex.Core.DTO;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Resources;
using TalvoDex.Mobile.Resources.Helpers;
using System.Collections.Generic;
using System.Linq;

namespace TalvoDex.Mobile.Shared.Helpers
{
    /// <summary>
    /// Stateless mapper, so its methods can be called in any order and from any screen; they share
    /// nothing but the caption pattern and the resource lookups.
    /// </summary>
    public static class OrderInformationHelper
    {
        #region Pedidos

        /// <summary>
        /// Se transforma el DTO en el modelo de UI
        /// </summary>
        /// <param name="orderSummaryCards">Tarjeta de los pedidos</param>
        /// <returns>Lista de pedidos</returns>
        public static List<OrderInformationUI> GetOrderInformationUIList(ICollection<OrderSummaryCardDTO> orderSummaryCards)
        {
            // Each card field is built as caption plus colon and a value: for a caption X and Code
            // 1234 the helper receives "X:" and "1234". The *Formatted strings are passed through
            // as the DTO already formatted them. The credit card fields, the visibility flag and
            // AvailableCommandByUIModules are assigned unchanged, without a label. OrderType is
            // set to TalvoDex, which separates these cards from the ones the List overload tags as
            // TalvoDexBackOffice. DistributorName builds its caption with + ":" rather than
            // interpolation, which gives the same string.
            return orderSummaryCards.Select(i => new OrderInformationUI
            {
                OrderId = i.Id,
                OrderNumber = LabelInformationUIHelper.GetLabelInformationUI($"{AppResources.MyOrders_OrderNumber_Label}:", i.Code.ToString()),
                Date = LabelInformationUIHelper.GetLabelInformationUI($"{AppResources.MyOrders_Date_Label}:", i.DateFormatted),
                OrderAmount = LabelInformationUIHelper.GetLabelInformationUI($"{AppResources.MyOrders_OrderAmount_Label}:", i.TotalOrderWithoutDeliveryCostFormatted),
                DeliveryAmount = LabelInformationUIHelper.GetLabelInformationUI($"{AppResources.MyOrders_DeliveryAmount_Label}:", i.DeliveryPriceFormatted),
                TotalDiscount = LabelInformationUIHelper.GetLabelInformationUI($"{AppResources.MyOrders_TotalDiscount_Label}:", i.TotalDiscountFormatted),
                TotalAmount = LabelInformationUIHelper.GetLabelInformationUI($"{AppResources.MyOrders_TotalAmount_Label}:", i.TotalOrderFormatted),
                InvoiceAmount = LabelInformationUIHelper.GetLabelInformationUI($"{AppResources.MyOrders_InvoiceAmount_Label}:", i.InvoiceValueFormatted),
                OrderStatus = LabelInformationUIHelper.GetLabelInformationUI($"{AppResources.MyOrders_OrderStatus_Label}:", i.OrderStatusDescription),
                PaymentMethod = LabelInformationUIHelper.GetLabelInformationUI($"{AppResources.MyOrders_PaymentMethod_Label}:", i.PaymentMethodDescription),
                CreditCardInfoLabelVisible = i.CreditCardInfoLabelVisible,
                CreditCardType = i.CreditCardType,
                CreditCardNumber = i.CreditCardNumber,
                ShipmentPlace = LabelInformationUIHelper.GetLabelInformationUI($"{ResourceHelper.StoreLabelText}:", i.BranchOfficeName),
                Address = LabelInformationUIHelper.GetLabelInformationUI($"{AppResources.MyOrders_Address_Label}:", i.CustomerAddress),
                AvailableCommandByUIModules = i.AvailableCommandByUIModules,
                OrderType = OrderType.TalvoDex,
                DistributorName = LabelInformationUIHelper.GetLabelInformationUI(AppResources.MyOrders_Detail_DeliveryBy_Label + ":", i.DistributorName),
            }).ToList();
        }

        /// <summary>
        /// Se transforma el DTO en el modelo de UI
        /// </summary>
        /// <param name="externalOrders">Tarjeta de los pedidos</param>
        /// <returns>Lista de pedidos</returns>
        public static List<OrderInformationUI> GetOrderInformationUIList(List<ExternalOrderDTO> externalOrders)
        {
            // External back-office orders fill a different set of members: customer account, sales
            // area, advisor name and phone, transporter and vehicle plate. They also carry
            // QualifyTransporter and the DTO's Detail and Statuses collections as they are.
            // Members this overload does not set, such as OrderId, DeliveryAmount, TotalDiscount
            // and the credit card fields, keep their default values on the new OrderInformationUI.
            // OrderType is TalvoDexBackOffice. The payment method uses the external payment
            // caption rather than the one used for app orders.
            return externalOrders.Select(i => new OrderInformationUI
            {
                CustomerAccount = LabelInformationUIHelper.GetLabelInformationUI($"{AppResources.MyOrders_External_CustomerAccount_Label}:", i.CustomerReferenceCode),
                OrderNumber = LabelInformationUIHelper.GetLabelInformationUI($"{AppResources.MyOrders_OrderNumber_Label}:", i.ReferenceCodeOrder),
                Date = LabelInformationUIHelper.GetLabelInformationUI($"{AppResources.MyOrders_Date_Label}:", i.OrderDateFormatted),
                TotalAmount = LabelInformationUIHelper.GetLabelInformationUI($"{AppResources.MyOrders_OrderAmount_Label}:", i.TotalOrderFormatted),
                InvoiceAmount = LabelInformationUIHelper.GetLabelInformationUI($"{AppResources.MyOrders_InvoiceAmount_Label}:", i.TotalInvoiceFormatted),
                OrderStatus = LabelInformationUIHelper.GetLabelInformationUI($"{AppResources.MyOrders_OrderStatus_Label}:", i.StatusOrder),
                PaymentMethod = LabelInformationUIHelper.GetLabelInformationUI($"{AppResources.MyOrders_External_PaymentMethod_Label}:", i.PaymentMethod),
                SalesArea = LabelInformationUIHelper.GetLabelInformationUI($"{AppResources.MyOrders_External_SalesArea_Label}:", i.SalesZoneReferenceCode),
                AdvisorName = LabelInformationUIHelper.GetLabelInformationUI($"{AppResources.MyOrders_External_AdvisorName_Label}:", i.SellerName),
                AdvisorPhoneNumber = LabelInformationUIHelper.GetLabelInformationUI($"{AppResources.MyOrders_External_AdvisorPhoneNumber_Label}:", i.SellerMobile),
                ShipmentPlace = LabelInformationUIHelper.GetLabelInformationUI($"{ResourceHelper.StoreLabelText}:", i.BranchOfficeName),
                Address = LabelInformationUIHelper.GetLabelInformationUI($"{AppResources.MyOrders_Address_Label}:", i.Address),
                TransporterName = LabelInformationUIHelper.GetLabelInformationUI($"{AppResources.MyOrders_External_TransporterName_Label}:", i.TransporterName),
                VehiclePlate = LabelInformationUIHelper.GetLabelInformationUI($"{AppResources.MyOrders_External_VehiclePlate_Label}:", i.VehiclePlate),
                QualifyTransporter = i.QualifyTransporter,
                AvailableCommandByUIModules = i.AvailableCommandByUIModules,
                ExternalOrderDetails = i.Detail,
                ExternalOrderStatuses = i.Statuses,
                OrderType = OrderType.TalvoDexBackOffice
            }).ToList();
        }

        #endregion

        #region Pedido detalle

        /// <summary>
        /// Se transforma el DTO en el modelo de UI
        /// </summary>
        /// <param name="orderDetailSummaryCards">Tarjeta del detalle de los pedidos</param>
        /// <returns>Lista de detalle de los pedidos</returns>
        public static List<OrderInformationItemUI> GetOrderInformationItemUIList(ICollection<OrderDetailSummaryCardDTO> orderDetailSummaryCards)
        {
            // Detail lines of an app order keep the numeric Price and NewPrice beside their
            // formatted labels, and both formatted labels share the same product-price caption.
            // Quantity is converted to text with ToString before labelling. Components and
            // HasComponents are passed through unchanged. DeliveryBy is filled from
            // DistributorName, while UnitMeasure gets a label object whose Value is null. The
            // external overload does the reverse, so in both shapes these two members hold an
            // object rather than being left unset.
            return orderDetailSummaryCards.Select(i => new OrderInformationItemUI
            {
                Name = LabelInformationUIHelper.GetLabelInformationUI($"{AppResources.MyOrders_Detail_ProductName_Label}:", i.ProductName),
                Price = i.Price,
                PriceFormatted = LabelInformationUIHelper.GetLabelInformationUI($"{AppResources.MyOrders_Detail_ProductPrice_Label}:", i.PriceFormatted),
                NewPrice = i.NewPrice,
                NewPriceFormatted = LabelInformationUIHelper.GetLabelInformationUI($"{AppResources.MyOrders_Detail_ProductPrice_Label}:", i.NewPriceFormatted),
                Quantity = LabelInformationUIHelper.GetLabelInformationUI($"{AppResources.MyOrders_Detail_ProductQuantity_Label}:", i.Quantity.ToString()),
                TotalAmount = LabelInformationUIHelper.GetLabelInformationUI($"{AppResources.MyOrders_Detail_ProductTotalAmount_Label}:", i.TotalFormatted),
                DeliveryBy = LabelInformationUIHelper.GetLabelInformationUI($"{AppResources.MyOrders_Detail_DeliveryBy_Label}:", i.DistributorName),
                Components = i.Components,
                HasComponents = i.HasComponents,
                UnitMeasure = new LabelInformationUI() { Value = null }
            }).ToList();
        }

        /// <summary>
        /// Se transforma el DTO en el modelo de UI
        /// </summary>
        /// <param name="externalOrderDetails">Tarjeta del detalle de los pedidos</param>
        /// <returns>Lista de detalle de los pedidos</returns>
        public static List<OrderInformationItemUI> GetOrderInformationItemUIList(List<ExternalOrderDetailDTO> externalOrderDetails)
        {
            // External detail lines use the external product-price caption, take the unit label
            // from ProductUnit and the total from TotalLineFormatted. NewPrice, NewPriceFormatted,
            // Components and HasComponents keep their defaults. DeliveryBy is an empty label
            // object with a null Value.
            return externalOrderDetails.Select(i => new OrderInformationItemUI
            {
                Name = LabelInformationUIHelper.GetLabelInformationUI($"{AppResources.MyOrders_Detail_ProductName_Label}:", i.ProductName),
                Price = i.ProductPrice,
                PriceFormatted = LabelInformationUIHelper.GetLabelInformationUI($"{AppResources.MyOrders_Detail_External_ProductPrice_Label}:", i.ProductPriceFormatted),
                Quantity = LabelInformationUIHelper.GetLabelInformationUI($"{AppResources.MyOrders_Detail_ProductQuantity_Label}:", i.ProductQuantity.ToString()),
                TotalAmount = LabelInformationUIHelper.GetLabelInformationUI($"{AppResources.MyOrders_Detail_ProductTotalAmount_Label}:", i.TotalLineFormatted),
                UnitMeasure = LabelInformationUIHelper.GetLabelInformationUI($"{AppResources.MyOrders_Detail_UnitMeasure_Label}:", i.ProductUnit),
                DeliveryBy = new LabelInformationUI() { Value = null }
            }).ToList();
        }

        #endregion

        #region Seguimiento

        /// <summary>
        /// Se transforma el DTO en el modelo de UI
        /// </summary>
        /// <param name="orderTrackingSummaryCards">Tarjeta del pedido del seguimiento</param>
        /// <returns>Lista de pedidos</returns>
        public static List<OrderInformationTrackingUI> GetOrderInformationTrackingUIList(ICollection<OrderTrackingSummaryCardDTO> orderTrackingSummaryCards)
        {
            // Each tracking step keeps StatusDate as a raw value next to its formatted label, with
            // StatusName taken from the card's Title and StatusDescription from its Description.
            return orderTrackingSummaryCards.Select(i => new OrderInformationTrackingUI
            {
                StatusName = LabelInformationUIHelper.GetLabelInformationUI($"{AppResources.MyOrders_Tracking_StatusName_Label}:", i.Title),
                StatusDate = i.Date,
                StatusDateFormatted = LabelInformationUIHelper.GetLabelInformationUI($"{AppResources.MyOrders_Tracking_StatusDate_Label}:", i.DateFormatted),
                StatusDescription = LabelInformationUIHelper.GetLabelInformationUI($"{AppResources.MyOrders_Tracking_StatusDescription_Label}:", i.Description)
            }).ToList();
        }

        /// <summary>
        /// Se transforma el DTO en el modelo de UI
        /// </summary>
        /// <param name="externalOrderTrackings">Tarjeta del pedido del seguimiento</param>
        /// <returns>Lista de pedidos</returns>
        public static List<OrderInformationTrackingUI> GetOrderInformationTrackingUIList(List<ExternalOrderTrackingDTO> externalOrderTrackings)
        {
            // StatusDate is unwrapped with .Value. If it is a nullable date with no value, that
            // throws InvalidOperationException while ToList runs, and the call returns no list at
            // all.
            return externalOrderTrackings.Select(i => new OrderInformationTrackingUI
            {
                StatusName = LabelInformationUIHelper.GetLabelInformationUI($"{AppResources.MyOrders_Tracking_StatusName_Label}:", i.StatusName),
                StatusDate = i.StatusDate.Value,
                StatusDateFormatted = LabelInformationUIHelper.GetLabelInformationUI($"{AppResources.MyOrders_Tracking_StatusDate_Label}:", i.StatusDateFormatted),
                StatusDescription = LabelInformationUIHelper.GetLabelInformationUI($"{AppResources.MyOrders_Tracking_StatusDescription_Label}:", i.StatusDescription)
            }).ToList();
        }

        #endregion

        #region Detalle del pedido de un componente

        /// <summary>
        /// Se transforma el DTO en el modelo de UI
        /// </summary>
        /// <param name="orderDetailSummaryCards">Tarjeta del detalle de los pedidos de los componentes</param>
        /// <returns>Lista de detalle de los pedidos de los componentes</returns>
        public static List<OrderInformationItemUI> GetOrderInformationItemUIList(ICollection<OrderDetailComponentSummaryCardDTO> orderDetailSummaryCards)
        {
            // Component lines reuse OrderInformationItemUI with the same captions as app detail
            // lines, including DeliveryBy from DistributorName. They set no NewPrice or nested
            // components, and UnitMeasure is again a label object with a null Value.
            return orderDetailSummaryCards.Select(i => new OrderInformationItemUI
            {
                Name = LabelInformationUIHelper.GetLabelInformationUI($"{AppResources.MyOrders_Detail_ProductName_Label}:", i.ProductName),
                Price = i.Price,
                PriceFormatted = LabelInformationUIHelper.GetLabelInformationUI($"{AppResources.MyOrders_Detail_ProductPrice_Label}:", i.PriceFormatted),
                Quantity = LabelInformationUIHelper.GetLabelInformationUI($"{AppResources.MyOrders_Detail_ProductQuantity_Label}:", i.Quantity.ToString()),
                TotalAmount = LabelInformationUIHelper.GetLabelInformationUI($"{AppResources.MyOrders_Detail_ProductTotalAmount_Label}:", i.TotalFormatted),
                DeliveryBy = LabelInformationUIHelper.GetLabelInformationUI($"{AppResources.MyOrders_Detail_DeliveryBy_Label}:", i.DistributorName),
                UnitMeasure = new LabelInformationUI() { Value = null }
            }).ToList();
        }

        #endregion
    }
}
