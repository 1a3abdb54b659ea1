/*
 * Describes a file as name, Base64 content and length, plus a success flag and error details.
 */
namespace TalvoDex.Mobile.Entity
{
    public class FileInformation
    {
        public string FileName { get; set; }
        public string FileBase64String { get; set; }
        public long Length { get; set; }
        public bool Success { get; set; }
        public FileInformationError Error { get; set; }
    }
}
