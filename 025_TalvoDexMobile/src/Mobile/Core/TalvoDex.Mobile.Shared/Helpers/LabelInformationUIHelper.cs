/*
 * Builds a LabelInformationUI from a label and a value, with an optional index that defaults to
 * zero.
 */
using TalvoDex.Mobile.Entity;

namespace TalvoDex.Mobile.Shared.Helpers;
internal static class LabelInformationUIHelper
{
    public static LabelInformationUI GetLabelInformationUI(string label, string value, int index = 0)
     => new LabelInformationUI { Label = label, Value = value, Index = index };
}
