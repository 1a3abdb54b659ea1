/*
 * Holds the string keys under which pages and services hand each other values. Each constant's
 * value is nameof of itself, so the key text is exactly the identifier: renaming a constant
 * changes the key wherever it is used, and no two keys here can collide, because identifiers in
 * one class are unique. Being const, each value is copied into the code that uses it at compile
 * time, so a changed value reaches other assemblies only when they are rebuilt.
 */
namespace TalvoDex.Mobile.Services.Constants;

/// <summary>
/// Keys of the values that pages and services hand each other (navigation parameters, cached values).
/// </summary>
public static class Variables
{
    /// <summary>
    /// AccountActivation yields the string "AccountActivation". The same rule holds for each key
    /// below, so none needs a literal kept in step with its name.
    /// </summary>
    public const string AccountActivation = nameof(AccountActivation);

    public const string AccountView = nameof(AccountView);

    public const string Address = nameof(Address);

    public const string AppVersionValidation = nameof(AppVersionValidation);

    public const string CategoryId = nameof(CategoryId);

    public const string CategoryName = nameof(CategoryName);

    public const string CheckoutInformation = nameof(CheckoutInformation);

    public const string Checkouts = nameof(Checkouts);

    public const string CouponsResponse = nameof(CouponsResponse);

    public const string DeepLinkCloseSession = nameof(DeepLinkCloseSession);

    public const string DepartmentName = nameof(DepartmentName);

    public const string EditMarkingProduct = nameof(EditMarkingProduct);

    public const string FavoriteList = nameof(FavoriteList);

    public const string FullScreen = nameof(FullScreen);

    public const string IsMyAddressesModal = nameof(IsMyAddressesModal);

    public const string IsMyTipsModal = nameof(IsMyTipsModal);

    public const string LoadCartCloseSession = nameof(LoadCartCloseSession);

    public const string ManageAddress = nameof(ManageAddress);

    public const string NavigateTo = nameof(NavigateTo);

    /// <summary>
    /// The text is the same as the NavigationOptions type's name, and nameof here gives
    /// "NavigationOptions" whichever symbol the name resolves to.
    /// </summary>
    public const string NavigationOptions = nameof(NavigationOptions);

    public const string NewJourneyWithoutSignIn = nameof(NewJourneyWithoutSignIn);

    public const string OrderDetails = nameof(OrderDetails);

    public const string OrderOptions = nameof(OrderOptions);

    public const string OrderProcessed = nameof(OrderProcessed);

    public const string OrderTracking = nameof(OrderTracking);

    public const string ParameterNavigator = nameof(ParameterNavigator);

    public const string PasswordChangeRequired = nameof(PasswordChangeRequired);

    public const string PaymentInvoiceTransactionId = nameof(PaymentInvoiceTransactionId);

    public const string PaymentUrl = nameof(PaymentUrl);

    /// <summary>
    /// PdfDocumentBytes and PdfDocumentSource are distinct keys, so a document's bytes and its
    /// source can be handed over together without overwriting each other.
    /// </summary>
    public const string PdfDocumentBytes = nameof(PdfDocumentBytes);

    public const string PdfDocumentSource = nameof(PdfDocumentSource);

    public const string PdfFileName = nameof(PdfFileName);

    public const string PopupCategoryId = nameof(PopupCategoryId);

    /// <summary>
    /// Gives "PrimaryColor", the same text as the resource key that ResourceHelper.PrimaryColor
    /// reads, though this one names a handed-over value and that one names an application resource.
    /// </summary>
    public const string PrimaryColor = nameof(PrimaryColor);

    public const string ProductsQuery = nameof(ProductsQuery);

    public const string PurchaseOrderInformation = nameof(PurchaseOrderInformation);

    public const string SearchType = nameof(SearchType);

    public const string SearchValue = nameof(SearchValue);

    public const string SelectedBranchOfficePopup = nameof(SelectedBranchOfficePopup);

    public const string SelectedDetailImage = nameof(SelectedDetailImage);

    public const string SelectedInvoices = nameof(SelectedInvoices);

    public const string SelectedMarkingProduct = nameof(SelectedMarkingProduct);

    public const string SelectedNotification = nameof(SelectedNotification);

    public const string SelectedProduct = nameof(SelectedProduct);

    public const string SelectedProductBranchOfficeId = nameof(SelectedProductBranchOfficeId);

    public const string SelectedProductId = nameof(SelectedProductId);

    public const string SendCode = nameof(SendCode);

    public const string ShowSavePdfButton = nameof(ShowSavePdfButton);

    public const string Title = nameof(Title);

    public const string ValidationCodeMessage = nameof(ValidationCodeMessage);

    public const string VerifyAccountAccountStatusCompleted = nameof(VerifyAccountAccountStatusCompleted);

    public const string VerifyAccountCommercialCertificateComplete = nameof(VerifyAccountCommercialCertificateComplete);

    public const string WebCheckoutProcessed = nameof(WebCheckoutProcessed);

    /// <summary>
    /// Like the rest, its value is its own name. Its place at the end of the list has no effect on
    /// any lookup.
    /// </summary>
    public const string SetDepartmentFromProductCatalogSuccess = nameof(SetDepartmentFromProductCatalogSuccess);
}
