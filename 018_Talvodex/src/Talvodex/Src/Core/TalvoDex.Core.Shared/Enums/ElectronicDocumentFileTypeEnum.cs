/*
 * File formats whose Description is the lower-case extension: Pdf 0, Xml 1.
 */
using System.ComponentModel;

namespace TalvoDex.Core.Shared.Enums
{
    public enum ElectronicDocumentFileTypeEnum
    {
        [Description("pdf")]
        Pdf = 0,
        [Description("xml")]
        Xml = 1
    }
}
