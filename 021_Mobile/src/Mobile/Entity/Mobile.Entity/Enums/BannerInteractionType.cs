namespace TalvoDex.Mobile.Entity.Enums
{
    public enum BannerInteractionType
    {
        Click,
        OpenPopUp,
        ClosePopUp
    }
}
