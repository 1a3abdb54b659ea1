/*
 * Country codes with None as the zero default; CO is 1 and SV is 2.
 */
namespace TalvoDex.Mobile.Entity.Enums
{
    public enum Country
    {
        None,

        CO,
        SV
    }
}
