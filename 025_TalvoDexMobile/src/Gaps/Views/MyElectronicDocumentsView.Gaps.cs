namespace TalvoDex.Mobile.Shared.Views;

/// <summary>
/// Gap (missing from the first commit): the tap handlers that the search popup of <c>MyElectronicDocumentsView.xaml</c>
/// names; a tap beside an entry focuses that entry.
/// </summary>
public partial class MyElectronicDocumentsView
{
    private void DocumentNumberTapGestureRecognizer_Tapped(object sender, EventArgs e) => uxMyElectronicDocumentsPopupDocumentNumberRadEntry.Focus();

    private void CustomerAccountTapGestureRecognizer_Tapped(object sender, EventArgs e) => uxMyElectronicDocumentsPopupCustomerAccountRadEntry.Focus();
}
