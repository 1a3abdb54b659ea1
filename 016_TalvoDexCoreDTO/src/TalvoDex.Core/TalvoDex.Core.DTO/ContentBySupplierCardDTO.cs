/*
 * Flat card for one content item: title, description, thumbnail and document URLs, the content
 * type as a string, and two flags for downloading and for showing in the account view.
 */
using System;

namespace TalvoDex.Core.DTO
{
    public class ContentBySupplierCardDTO
    {
        public Guid Id { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string ThumbImageUrl { get; set; }
        public string DocumentUrl { get; set; }
        public string ContentType { get; set; }
        public bool AllowDownload { get; set; }
        public bool ShowInMyAccount { get; set; }
    }
}
