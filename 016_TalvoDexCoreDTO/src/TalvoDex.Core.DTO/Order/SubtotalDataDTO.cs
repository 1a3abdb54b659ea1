/*
 * One labeled subtotal row with text already formatted; Index gives its position.
 */
using System;

namespace TalvoDex.Core.DTO
{
    public class SubtotalDataDTO
    {
        public int Index { get; set; }
        public string Label { get; set; }
        public string ValueFormatted { get; set; }
    }
}
