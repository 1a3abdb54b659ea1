/*
 * Binds a restriction code and Spanish text to a method name, with the English text stored as the
 * base Description.
 */
using System.ComponentModel;

namespace TalvoDex.Core.Shared.Attributes
{
    public class UserRestrictionAttribute : DescriptionAttribute
    {
        public UserRestrictionAttribute() : this(string.Empty, string.Empty, string.Empty, string.Empty) { }
        /// <summary>
        /// Mind the argument order: methodName becomes Name, codeRestriction becomes Code, and the
        /// Spanish text comes before the English.
        /// </summary>
        public UserRestrictionAttribute(string methodName, string codeRestriction, string esRestriction, string enRestriction) : base(enRestriction)
        {
            Name = methodName;
            Code = codeRestriction;
            DescritionES = esRestriction;
        }

        public string Name { get; private set; }
        public string Code { get; private set; }
        public string DescritionES { get; private set; }
    }
}
