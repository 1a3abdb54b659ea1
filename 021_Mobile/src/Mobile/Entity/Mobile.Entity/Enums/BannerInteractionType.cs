/*
 * Banner interactions; Clicked, Showed and Closed alias Click, OpenPopUp and ClosePopUp, values 0,
 * 1 and 2.
 */
namespace TalvoDex.Mobile.Entity.Enums
{
    public enum BannerInteractionType
    {
        Click,
        OpenPopUp,
        ClosePopUp,
        Clicked = Click,
        Showed = OpenPopUp,
        Closed = ClosePopUp
    }
}
