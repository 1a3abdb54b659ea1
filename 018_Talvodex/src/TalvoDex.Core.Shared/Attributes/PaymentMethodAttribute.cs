/*
 * Payment method metadata whose description goes to the base class, with an optional internal code
 * and a hide flag.
 */
using System.ComponentModel;

namespace TalvoDex.Core.Shared.Attributes
{
    public class PaymentMethodAttribute : DescriptionAttribute
    {
        public PaymentMethodAttribute() : this(string.Empty, string.Empty) { }
        /// <summary>
        /// Chains to the hide overload with false, so a method built with an internal code is not
        /// hidden.
        /// </summary>
        public PaymentMethodAttribute(string description, string internalCode) : this(description, false)
        {
            InternalCode = internalCode;
        }

        public PaymentMethodAttribute(string description, bool hide) : base(description)
        {
            Hide = hide;
        }

        public bool Hide { get; private set; }
        public string InternalCode { get; private set; }
    }
}
