/*
 * Defines option types identified by a string on top of EnumType.
 */
using Evmeria.Core.Shared.Enums;

namespace TalvoDex.Mobile.Entity
{
    public class ApplicationOptionType : EnumType<ApplicationOptionType>
    {
        public ApplicationOptionType(string enumTypeId) : base(enumTypeId) { }

        /// <summary>
        /// Each read of these properties builds a new instance rather than returning a cached one.
        /// </summary>
        public static ApplicationOptionType AccountOption => new("AccountOption");
        public static ApplicationOptionType SubAcccountOption => new("SubAcccountOption");
    }
}
