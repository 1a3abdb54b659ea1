/*
 * Holds a label, its value and an index; IsVisible is derived from Value through
 * IsNotNullOrWhiteSpace.
 */
using Evmeria.Core.Extensions;

namespace TalvoDex.Mobile.Entity;
public class LabelInformationUI
{
    public string Label { get; set; }
    public string Value { get; set; }
    public int Index { get; set; }
    public bool IsVisible
    {
        get { return Value.IsNotNullOrWhiteSpace(); }
    }
}
