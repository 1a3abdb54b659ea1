/*
 * Slimmed classification view with a name, two display flags, an image path and a sort value.
 * Unlike in ClassificationDTO, FatherId here is a non-nullable Guid and no DisplayName is derived.
 */
using System;

namespace TalvoDex.Core.DTO
{
    public class ContentBySupplierSubCategoriesClassificationDTO
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public bool DisplayNameMobile { get; set; }
        public bool DisplayNameWeb { get; set; }
        public string ImageFullPath { get; set; }
        public Guid FatherId { get; set; }
        public short Sort { get; set; }
    }
}
