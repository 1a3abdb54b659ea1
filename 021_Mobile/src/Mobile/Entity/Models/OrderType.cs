/*
 * Numbered order kinds; TalvoDex and TalvoDexBackOffice are aliases that share the values 1 and 2.
 */
namespace TalvoDex.Mobile.Entity
{
    public enum OrderType
    {
        None = 0,
        Standard = 1,
        External = 2,
        Pedidospr = 3,
        Automaticbillingvalid = 4,
        TalvoDex = Standard,
        TalvoDexBackOffice = External
    }
}
