/*
 * Holds one PlatformCondifgurationSettings value each for Android and iOS.
 */
namespace Evmeria.Mobile.Core.Entity
{
    public class PlatformSettings
    {
        public PlatformCondifgurationSettings Android { get; set; }

        public PlatformCondifgurationSettings iOS { get; set; }
    }
}
