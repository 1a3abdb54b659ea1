/*
 * Points to one menu bar item by id, with the item type as an enum.
 */
using TalvoDex.Core.Shared.Enums;
using System;

namespace TalvoDex.Core.DTO
{
    public class StoreMenuBarInformationDTO
    {
        public System.Guid StoreMenuBarId { get; set; }

        public StoreMenuBarItemType StoreMenuBarType { get; set; }
    }
}
