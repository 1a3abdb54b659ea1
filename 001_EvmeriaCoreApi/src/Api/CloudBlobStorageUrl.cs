/*
 * Pairs a file name with its blob storage URL.
 */
namespace Evmeria.Core.Api
{
    public class CloudBlobStorageUrl
    {
        public string FileName { get; set; }
        public string Url { get; set; }
    }
}
