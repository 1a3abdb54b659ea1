/*
 * Registration image kinds numbered Establishment 0 to Association 4. Each has a Spanish label in
 * its attribute and a short code in Description.
 */
using TalvoDex.Core.Shared.Attributes;
using System.ComponentModel;

namespace TalvoDex.Core.Shared.Enums
{
    public enum RegistrationImageTypeCode
    {
        /// <summary>
        /// The attribute is namespace-qualified because the simple name RegistrationImageTypeCode
        /// here means this enum.
        /// </summary>
        [Attributes.RegistrationImageTypeCode("Establecimiento")]
        [Description("EST")]
        Establishment = 0,
        [Attributes.RegistrationImageTypeCode("Factura")]
        [Description("INV")]
        Invoice,
        [Attributes.RegistrationImageTypeCode("Rut")]
        [Description("RUT")]
        Rut,
        [Attributes.RegistrationImageTypeCode("Documento de identidad")]
        [Description("IDC")]
        IdentificationCard,
        [Attributes.RegistrationImageTypeCode("Certificado de establecimiento")]
        [Description("ASOC")]
        Association,
        /// <summary>
        /// RUT is 2, like Rut; Identification is 3 and EstablishmentPhoto is 0.
        /// </summary>
        RUT = Rut,
        Identification = IdentificationCard,
        EstablishmentPhoto = Establishment
    }
}
