/*
 * Carries an internal code and Spanish text for a bottle-marking value, while the English text
 * goes to the inherited Description, so generic description lookups return English.
 */
using System.ComponentModel;
namespace TalvoDex.Core.Shared.Attributes
{
    public class BottleMarkingTypeInfoAttribute : DescriptionAttribute
    {
        public BottleMarkingTypeInfoAttribute() : this(string.Empty, string.Empty, string.Empty) { }
        public BottleMarkingTypeInfoAttribute(string internalCode, string descritionES, string descriptionEN) : base(descriptionEN)
        {
            InternalCode = internalCode;
            DescritionES = descritionES;
        }
        public string InternalCode { get; private set; }
        public string DescritionES { get; private set; }
    }
}
