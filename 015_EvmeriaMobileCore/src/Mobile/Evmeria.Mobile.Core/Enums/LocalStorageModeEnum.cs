/*
 * Single or multiple storage mode; no member is zero, which is the default value.
 */
namespace Evmeria.Mobile.Core.Enums;

public enum LocalStorageModeEnum
{
    Single = 1,

    Multiple = 2
}
