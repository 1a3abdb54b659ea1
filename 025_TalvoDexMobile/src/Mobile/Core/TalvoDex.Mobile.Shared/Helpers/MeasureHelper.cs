/*
 * Formats a byte count as a size with one decimal, dividing by 1024 for each unit step.
 */
using System;

namespace TalvoDex.Mobile.Shared.Helpers;
internal static class MeasureHelper
{
    public static string GetMeasureName(long bytes)
    {
        var sizes = new[] { "Bytes", "KB", "MB", "GB", "TB", "PB" };
        var order = 0;
        var amount = (decimal)bytes;
        // The loop steps up while the rounded quotient reaches 1. For 1,536 bytes the quotient 1.5
        // rounds to 2, so the result is "1.5 KB". For 600 bytes, 0.59 rounds to 1, so the result
        // is "0.6 KB".
        while (Math.Round(amount / 1024) >= 1)
        {
            amount /= 1024;
            order++;
        }
        return $"{amount:n1} {sizes[order]}";
    }
}
