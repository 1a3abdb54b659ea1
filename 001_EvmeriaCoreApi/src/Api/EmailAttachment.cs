/*
 * One email attachment: its raw bytes and its file name.
 */
namespace Evmeria.Core.Api
{
    public class EmailAttachment
    {
        public byte[] FileBytes { get; set; }
        public string FileName { get; set; }
    }
}
