/*
 * Defines store modules as string-keyed EnumType values. Each getter returns a fresh instance
 * whose identifier is the property name; for example, Brand carries "Brand".
 */
using Evmeria.Core.Shared.Enums;

namespace TalvoDex.Core.DTO.Enums
{
    public sealed class StoreModule : EnumType<StoreModule>
    {
        public StoreModule(string enumTypeId) : base(enumTypeId) { }

        public static StoreModule Store
        {
            get
            {
                return new StoreModule(nameof(Store));
            }
        }

        public static StoreModule Manufacturer
        {
            get
            {
                return new StoreModule(nameof(Manufacturer));
            }
        }

        public static StoreModule Brand
        {
            get
            {
                return new StoreModule(nameof(Brand));
            }
        }
    }
}
