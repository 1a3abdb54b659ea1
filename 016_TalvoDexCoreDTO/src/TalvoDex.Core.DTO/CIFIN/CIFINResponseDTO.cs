/*
 * Maps an XML record rooted at the Tercero element onto properties through XmlSerializer
 * attributes. Each XmlElement name must match the incoming tag exactly, including case, or that
 * property keeps its default. Every field is a string, including dates and times, so reading
 * applies no parsing or format check. The nested ReporteConsolidado element is read into
 * CIFINConsolidatedReportDTO.
 */
using System.Xml.Serialization;

namespace TalvoDex.Core.DTO
{
    [XmlRoot( ElementName="Tercero")]
    public class CIFINResponseDTO
    {		
        [XmlElement(ElementName="IdentificadorLinea")]
        public string LineIdentifier { get; set; }
        [XmlElement(ElementName="TipoIdentificacion")]
        public string IdentificationType { get; set; }
        [XmlElement(ElementName="CodigoTipoIndentificacion")]
        public string IdentificationTypeCode { get; set; }
        [XmlElement(ElementName="NumeroIdentificacion")]
        public string IdentificationNumber { get; set; }
        [XmlElement(ElementName="NombreTitular")]
        public string NameHolder { get; set; }
        /// <summary>
        /// The name parts start as string.Empty because XmlSerializer only assigns elements present
        /// in the input, so a missing name element leaves an empty string rather than null. Fields
        /// without an initializer stay null when their element is absent.
        /// </summary>
        [XmlElement(ElementName="Nombre1")]
        public string Firstname { get; set; } = string.Empty;
        [XmlElement(ElementName="Nombre2")]
        public string Secondname { get; set; } = string.Empty;
        [XmlElement(ElementName="Apellido1")]
        public string Surname { get; set; } = string.Empty;
        [XmlElement(ElementName="Apellido2")]
        public string SecondSurname { get; set; } = string.Empty;
        [XmlElement(ElementName="NombreCiiu")]
        public string FirstnameCiiu { get; set; }
        [XmlElement(ElementName="LugarExpedicion")]
        public string ExpeditionPlace { get; set; }
        /// <summary>
        /// Expeditiondate, Date and Time arrive as text, so consumers must parse them in whatever
        /// format the source sends.
        /// </summary>
        [XmlElement(ElementName="FechaExpedicion")]
        public string Expeditiondate { get; set; }
        [XmlElement(ElementName="Estado")]
        public string State { get; set; }
        [XmlElement(ElementName="NumeroInforme")]
        public string ReportNumber { get; set; }
        [XmlElement(ElementName="EstadoTitular")]
        public string OwnerState { get; set; }
        [XmlElement(ElementName="RangoEdad")]
        public string AgeRange { get; set; }
        [XmlElement(ElementName="CodigoCiiu")]
        public string CiiuCode { get; set; }
        [XmlElement(ElementName="CodigoDepartamento")]
        public string DepartmentCode { get; set; }
        [XmlElement(ElementName="CodigoMunicipio")]
        public string CityCode { get; set; }
        [XmlElement(ElementName="Fecha")]
        public string Date { get; set; }
        [XmlElement(ElementName="Hora")]
        public string Time { get; set; }
        [XmlElement(ElementName="Entidad")]
        public string Entity { get; set; }
        [XmlElement(ElementName="RespuestaConsulta")]
        public string AnswerQuery { get; set; }
        [XmlElement(ElementName="De")]
        public string Of { get; set; }
        [XmlElement(ElementName="Genero")]
        public string Gender { get; set; }
        [XmlElement(ElementName="CodigoEstado")]
        public string StateCode { get; set; }
        /// <summary>
        /// This is filled only when a ReporteConsolidado child element is present and otherwise
        /// remains null.
        /// </summary>
        [XmlElement(ElementName="ReporteConsolidado")]
        public CIFINConsolidatedReportDTO ConsolidatedReport { get; set; }	


    }
}
