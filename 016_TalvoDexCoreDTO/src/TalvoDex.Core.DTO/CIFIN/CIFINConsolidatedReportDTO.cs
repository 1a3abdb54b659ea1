/*
 * Maps the ReporteConsolidado XML element, either as a document root or nested inside
 * CIFINResponseDTO through its ConsolidatedReport property.
 */
using System.Xml.Serialization;

namespace TalvoDex.Core.DTO
{
    [XmlRoot(ElementName = "ReporteConsolidado")]
    public class CIFINConsolidatedReportDTO
    {
        /// <summary>
        /// Every element is kept as raw text, and nothing here parses it as a number, so blank or
        /// non-numeric values pass through unchanged.
        /// </summary>
        [XmlElement(ElementName = "ContCuentasAhorros")]
        public string NumberSavingsAccounts { get; set; }
        [XmlElement(ElementName = "ContCuentasCorrientes")]
        public string CurrentAccountsNumber { get; set; }
        [XmlElement(ElementName = "ContFinanciero")]
        public string FinancialNumber { get; set; }
        [XmlElement(ElementName = "ContSolidario")]
        public string SolidarityNumber { get; set; }
        [XmlElement(ElementName = "ContRealServicios")]
        public string RealServicesNumber { get; set; }
        [XmlElement(ElementName = "ContRealComercio")]
        public string RealTradeNumber { get; set; }
    }
}
