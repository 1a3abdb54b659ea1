/*
 * Points to one search result card by id, with its card type enum.
 */
using TalvoDex.Core.Shared.Enums;
using System;

namespace TalvoDex.Core.DTO
{
    public class StoreSearchResultInformationDTO
    {
        public System.Guid StoreSearchResultId { get; set; }

        public SearchResultCardType SearchResultType { get; set; }
    }
}
