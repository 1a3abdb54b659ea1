/*
 * One status step of an external order: its name, an optional date with formatted text, and a
 * description.
 */
using System;

namespace TalvoDex.Core.DTO
{
    public class ExternalOrderTrackingDTO
    {
        public string StatusName { get; set; }

        public DateTime? StatusDate { get; set; }

        public string StatusDateFormatted { get; set; }

        public string StatusDescription { get; set; }
    }
}
