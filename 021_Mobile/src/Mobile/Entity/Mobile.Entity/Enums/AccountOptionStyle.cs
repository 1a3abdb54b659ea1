/*
 * Account option styles; Style1 is an alias holding Standard's value 0.
 */
namespace TalvoDex.Mobile.Entity.Enums
{
    public enum AccountOptionStyle
    {
        Standard,
        GroupAccountJalleno,
        Style1 = Standard
    }
}
