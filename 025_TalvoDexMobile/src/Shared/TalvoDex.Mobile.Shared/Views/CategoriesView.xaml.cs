/*
 * Code-behind for a categories page: the search and news controls get the page as their parent
 * when it appears. Whenever a department-set message arrives, the department list scrolls to the
 * view model's selected department. The customer-information and search controls close when the
 * page disappears.
 */
using CommunityToolkit.Mvvm.Messaging;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Shared.ViewModels;
using TalvoDex.Core.DTO;

namespace TalvoDex.Mobile.Shared.Views;

public partial class CategoriesView : Evmeria.Mobile.Core.ContentPage
{
	private bool _isOnAppearingExecuted;
    private CategoriesViewModel ViewModel => GetViewModel<CategoriesViewModel>();
    public CategoriesView()
	{
        InitializeComponent();

        uxUpdateCustomerInformationControl.SetParent(this);
		UxNewsViewer.PopupClicked += UxNewsViewer_PopupClickedAsync;

        //Messages
        WeakReferenceMessenger.Default.Register<SetDepartmentFromProductCatalogSuccessMessage>(this, (r, message) =>
        {
            SetScrollFlowView();
        });
    }

    protected override async void OnAppearing()
    {
        base.OnAppearing();
        await uxSearchProductsControl.SetParentAsync(this);

		// The news viewer is parented only on the first appearance, while the search control is
		// set up on every appearance.
		if (_isOnAppearingExecuted.Equals(false))
		{
			await UxNewsViewer.SetParentAsync(this).ConfigureAwait(false);		
		}
		_isOnAppearingExecuted = true;
    }

	protected override void OnDisappearing()
	{
		base.OnDisappearing();
		uxUpdateCustomerInformationControl.CloseControl();
        uxSearchProductsControl.CloseControl();
    }

    private void SetScrollFlowView()
    {
        UxDepartmentCollectionView.ScrollTo(ViewModel.SelectedDepartment, null, ScrollToPosition.MakeVisible, true);
    }


	private async void UxNewsViewer_PopupClickedAsync(object sender, EventArgs e)
	{
		// Senders of any other type are ignored, and a matching tap is passed on to the view model
		// with the label "PopUp".
		if (sender is BannerPopUpInformationDTO bannerPopUpInformationDTO)
		{
			await ViewModel.BannerTappedAsync("PopUp", bannerPopUpInformationDTO);
		}
	}
}
