/*
 * Startup view choices numbered from 0 in declared order with no aliases, so WithoutSignIn is the
 * default and StartupWithoutSignInView is 17.
 */
namespace TalvoDex.Mobile.Entity.Enums
{
    public enum StartupViewEnum
    {
        WithoutSignIn,
        WithoutSignInB2B,
        MainView,
        Store,
        StoreB2B,
        B2C,
        B2B,
        Category,
        CategoryList,
        CheckoutView,
        ClientAndSellerView,
        CadesView,
        JalneTro,
        Journey,
        LightSwitchView,
        Lorrevex,
        ShowDefaultSite,
        StartupWithoutSignInView
    }
}
