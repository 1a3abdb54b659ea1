namespace TalvoDex.Mobile.Entity
{
    public enum OrderType
    {
        None = 0,
        Standard = 1,
        External = 2
    }
}
