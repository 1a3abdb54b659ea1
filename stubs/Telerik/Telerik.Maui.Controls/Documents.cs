// Stand-in for Telerik Document Processing (Telerik.Windows.Documents.Fixed), written for TalvoDex.Mobile: only the members the project
// uses. A document keeps the PDF bytes it was read from and writes them back; nothing is parsed or drawn. Not Telerik's code.
using Telerik.Windows.Documents.Fixed.Model;

namespace Telerik.Windows.Documents.Fixed.Model
{
    public class RadFixedDocument
    {
        /// <summary>STAND-IN ONLY: the PDF bytes this document was imported from (empty for a new document).</summary>
        public byte[] Data { get; internal set; } = Array.Empty<byte>();
    }
}

namespace Telerik.Windows.Documents.Fixed.FormatProviders.Pdf
{
    public class PdfFormatProvider
    {
        public RadFixedDocument Import(Stream input)
        {
            using var ms = new MemoryStream();
            input.CopyTo(ms);
            return Import(ms.ToArray());
        }

        public RadFixedDocument Import(byte[] input) => new() { Data = input.ToArray() };

        public void Export(RadFixedDocument document, Stream output) => output.Write(document.Data, 0, document.Data.Length);
    }
}
