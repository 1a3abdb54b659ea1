/*
 * Product part of a deep link: an optional id and a reference code.
 */
using System;

namespace TalvoDex.Core.DTO
{
    public class DeepLinkProductDTO
    {
        public Guid? Id { get; set; }

        public string ReferenceCode { get; set; }
    }
}
