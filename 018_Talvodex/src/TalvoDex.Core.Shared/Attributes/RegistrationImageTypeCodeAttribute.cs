/*
 * Attaches a display name to a registration image type; it derives from Attribute only, so
 * DescriptionAttribute lookups do not find it.
 */
using System;
using System.ComponentModel;

namespace TalvoDex.Core.Shared.Attributes
{
    public class RegistrationImageTypeCodeAttribute : Attribute
    {
        public RegistrationImageTypeCodeAttribute(string displayName)
        {
            DisplayName = displayName;
        }

        public string DisplayName { get; private set; }
    }
}
