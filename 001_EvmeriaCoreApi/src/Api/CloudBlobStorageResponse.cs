/*
 * Outcome of a blob storage call: a success flag, a message, the blob Uri and the raw content
 * bytes.
 */
namespace Evmeria.Core.Api
{
    public class CloudBlobStorageResponse
    {
        #region Public Properties

        public bool Successful { get; set; }

        public string Message { get; set; }

        public System.Uri Uri { get; set; }

        public byte[] Content { get; set; }

        #endregion Public Properties
    }
}
