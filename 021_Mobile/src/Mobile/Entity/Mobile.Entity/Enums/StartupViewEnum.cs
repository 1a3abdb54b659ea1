namespace TalvoDex.Mobile.Entity.Enums
{
    public enum StartupViewEnum
    {
        WithoutSignIn,
        WithoutSignInB2B
    }
}
