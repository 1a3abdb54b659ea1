/*
 * Certificate download choices; GenerateNew aliases New, and both have value 1.
 */
namespace TalvoDex.Mobile.Entity.Enums
{
    public enum CommercialCertificateDownloadType
    {
        Latest,
        New,
        GenerateNew = New
    }
}
