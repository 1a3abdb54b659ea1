/*
 * An order from outside the store. It holds the order, customer and branch office references,
 * order date, payment method, order and invoice totals, delivery address, vehicle and transporter,
 * sales zone, seller contact and status. Detail, Statuses and AvailableCommandByUIModules have no
 * initialiser, so they are null until assigned and readers must check them before enumerating.
 */
using System;
using System.Collections.Generic;

namespace TalvoDex.Core.DTO
{
    public class ExternalOrderDTO
    {
        public string ReferenceCodeOrder { get; set; }

        public string CustomerIdentification { get; set; }

        public string CustomerReferenceCode { get; set; }

        public string BranchOfficeReferenceCode { get; set; }

        /// <summary>
        /// Nullable. OrderDateFormatted is a separate string and is not computed from this value.
        /// </summary>
        public DateTime? OrderDate { get; set; }

        public string OrderDateFormatted { get; set; }

        public string PaymentMethod { get; set; }
      
        /// <summary>
        /// TotalOrder and TotalInvoice are independent amounts; nothing in this class relates them
        /// or their formatted texts.
        /// </summary>
        public decimal TotalOrder { get; set; }

        public string TotalOrderFormatted { get; set; }

        public decimal TotalInvoice { get; set; }

        public string TotalInvoiceFormatted { get; set; }

        public string Address { get; set; }

        public string VehiclePlate { get; set; }

        public string TransporterName { get; set; }

        public string SalesZoneReferenceCode { get; set; }

        public string SellerName { get; set; }

        public string SellerMobile { get; set; }

        public string StatusOrder { get; set; }

        public bool ShowOrderTrackingList { get; set; }

        public bool QualifyTransporter { get; set; }

        public string BranchOfficeName { get; set; }

        public List<ExternalOrderDetailDTO> Detail { get; set; }

        public List<ExternalOrderTrackingDTO> Statuses { get; set; }

        public List<AvailableCommandByUIModuleSummaryDTO> AvailableCommandByUIModules { get; set; }
    }
}
