namespace TalvoDex.Mobile.Entity.Enums
{
    public enum AccountOptionStyle
    {
        Standard,
        GroupAccountJalleno
    }
}
