/*
 * Describes one marking requested on a product: its type, position, quantity and content. Content
 * can be a text Message or an image sent as base64 text. IsImage and IsText are separate flags,
 * and nothing here stops both being true.
 */
namespace TalvoDex.Core.DTO
{
    public class StoreCartMarkingDTO
    {
        public System.Guid InternalId { get; set; }
        public System.Guid ProductBranchOfficeId { get; set; }
        public System.Guid MarkingTypeId { get; set; }

        public bool IsImage { get; set; }

        public bool IsText { get; set; }

        public System.Guid MarkingPositionId { get; set; }

        public int Quantity { get; set; }

        public string Message { get; set; }

        /// <summary>
        /// Image bytes as base64 text; the string grows to about four thirds of the image's byte
        /// size.
        /// </summary>
        public string ImageContentBase64 { get; set; }
    }
}
