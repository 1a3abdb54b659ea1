using TalvoDex.Mobile.Resources.Helpers;

namespace TalvoDex.Mobile.Shared.Views;

public partial class CouponView : Evmeria.Mobile.Core.ContentPage
{
	public CouponView()
	{
		InitializeComponent();
	}

    private void uxAvaliableCouponsOptionButton_Clicked(object sender, EventArgs e)
    {
        uxExpiredCouponsOptionButton.BackgroundColor = Colors.WhiteSmoke;
        uxExpiredCouponsOptionButton.TextColor = Colors.Black;

        uxAvaliableCouponsOptionButton.BackgroundColor = ResourceHelper.PrimaryColor;
        uxAvaliableCouponsOptionButton.TextColor = ResourceHelper.TextButtonColor;
    }

    private void uxExpiredCouponsOptionButton_Clicked(object sender, EventArgs e)
    {
        uxAvaliableCouponsOptionButton.BackgroundColor = Colors.WhiteSmoke;
        uxAvaliableCouponsOptionButton.TextColor = Colors.Black;

        uxExpiredCouponsOptionButton.BackgroundColor = ResourceHelper.PrimaryColor;
        uxExpiredCouponsOptionButton.TextColor = ResourceHelper.TextButtonColor;
    }
}
