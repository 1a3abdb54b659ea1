/*
 * Supplies fixed screen-name strings as static read-only properties on a stateless static class,
 * so callers can use a named member instead of typing string literals. Most properties return
 * their own identifier through nameof, so the value is exactly the member's name. Nothing is set
 * up or changed at run time, so the properties can be read in any order from any thread.
 */
using System.Collections.Generic;

namespace TalvoDex.Mobile.Shared.Resources
{
    public static class ViewNames
    {
		/// <summary>
		/// nameof is resolved when the code is compiled, so this getter returns the string
		/// "PaymentHistoryView" and does no work at run time beyond returning that constant.
		/// </summary>
		public static string PaymentHistoryView => nameof(PaymentHistoryView);
		public static string LoginView => nameof(LoginView);
		public static string MainView => nameof(MainView);
		public static string ProductCatalogView => nameof(ProductCatalogView);
		
		/// <summary>
		/// Blank lines and comments between groups only arrange the source; the class has no
		/// grouping or ordering that code can observe.
		/// </summary>
		public static string CategoriesView => nameof(CategoriesView);
		public static string SearchResultsView => nameof(SearchResultsView);
		public static string ProductsView => nameof(SearchResultsView);
		public static string ProductDetailView => nameof(ProductDetailView);
		public static string FavoriteListDetailView => nameof(FavoriteListDetailView);
		
		public static string CheckoutView => nameof(CheckoutView);
		public static string SplashView => nameof(SplashView);
		public static string ConnectivityView => nameof(ConnectivityView);
		public static string ImageDetailViewerView => nameof(ImageDetailViewerView);

		/// <summary>
		/// Each member is an expression-bodied getter with no setter and no backing field, so no
		/// code can assign a different value; every read returns the same string.
		/// </summary>
		public static string CreditCardView => nameof(CreditCardView);
		public static string ShoppingCartView => nameof(ShoppingCartView);
		public static string SignUpManageView => nameof(SignUpManageView);

		public static string RememberMyPasswordView => nameof(RememberMyPasswordView);
		public static string RememberMyUserView => nameof(RememberMyUserView);
		public static string ActivateAccountView => nameof(ActivateAccountView);
		public static string MyAccountView => nameof(MyAccountView);
		public static string ChangePasswordView => nameof(ChangePasswordView);
		public static string MyOrdersView => nameof(MyOrdersView);
		public static string MyAddressesView => nameof(MyAddressesView);

		public static string MyCreditCardsView => nameof(MyCreditCardsView);
		public static string AddressFormView => nameof(AddressFormView);
		public static string MyTipsView => nameof(MyTipsView);
		public static string TipsViewerView => nameof(TipsViewerView);


		// Checkout payment
		public static string WebPaymentNavigatorView => nameof(WebPaymentNavigatorView);

		/// <summary>
		/// Renaming any of these properties also changes the string it returns, because nameof
		/// follows the identifier, so every stored or compared copy of the old string stops
		/// matching.
		/// </summary>
		public static string UpdateCustomerInformationView => nameof(UpdateCustomerInformationView);

		// Marking List

		public static string MarkingView => nameof(MarkingView);
		/// <summary>
		/// These three values differ only in their middle text, for example "MarkingListView"
		/// against "MarkingEditView", so they never compare equal under ordinal string comparison.
		/// </summary>
		public static string MarkingListView => nameof(MarkingListView);
		public static string MarkingEditView => nameof(MarkingEditView);

		// New Journey Sign up -------------------------
		public static string StartupWithoutSignInView => nameof(StartupWithoutSignInView);
		/// <summary>
		/// Identifiers such as this one are returned exactly as written, including casing, so code
		/// comparing against them must use the same spelling.
		/// </summary>
		public static string ActivateAccountNewJourneyView => nameof(ActivateAccountNewJourneyView);
		public static string SignUpB2CView => nameof(SignUpB2CView);
		public static string SignUpCompletedNewJourneyView => nameof(SignUpCompletedNewJourneyView);
		public static string CompleteBillingInfoView => nameof(CompleteBillingInfoView);
		public static string SignUpByMobileView => nameof(SignUpByMobileView);

		public static string RememberMyPwdNewJourneyView => nameof(RememberMyPwdNewJourneyView);

		public static string ManageAddressesView => nameof(ManageAddressesView);
		public static string CheckOutAddressesView => nameof(CheckOutAddressesView);
		public static string PaymentMethodsView => nameof(PaymentMethodsView);
		
		//B2B
		public static string StartupWithoutSignInB2BView => nameof(StartupWithoutSignInB2BView);
		/// <summary>
		/// The same rule holds here: SignUpB2BView returns the string "SignUpB2BView", with no
		/// prefix, suffix or namespace added.
		/// </summary>
		public static string SignUpB2BView => nameof(SignUpB2BView);
		public static string SignUpCompletedB2BView => nameof(SignUpCompletedB2BView);

		public static string SignUpOptionView => nameof(SignUpOptionView);

		public static string PoliciesView => nameof(PoliciesView);

		public static string MyInvoicesView => nameof(MyInvoicesView);

		public static string WebPaymentInvoicesNavigatorView => nameof(WebPaymentInvoicesNavigatorView);
		public static string AccountSubOptionsView => nameof(AccountSubOptionsView);

		public static string VerifyAccountChangePasswordView => nameof(VerifyAccountChangePasswordView);
		public static string VerifyAccountChangePasswordCompletedView => nameof(VerifyAccountChangePasswordCompletedView);

		public static string CommercialCertificateView => nameof(CommercialCertificateView);
		public static string PdfViewerView => nameof(PdfViewerView);

		/// <summary>
		/// Long names pass through unchanged, because nameof yields only the simple member name and
		/// never the class name.
		/// </summary>
		public static string VerifyAccountCommercialCertificateCompletedView => nameof(VerifyAccountCommercialCertificateCompletedView);
		public static string VerifyAccountCommercialCertificateView => nameof(VerifyAccountCommercialCertificateView);
		
		public static string AccountStatusView => nameof(AccountStatusView);
		public static string VerifyAccountAccountStatusView => nameof(VerifyAccountAccountStatusView);
		public static string VerifyAccountAccountStatusCompletedView => nameof(VerifyAccountAccountStatusCompletedView);

		public static string DeleteAccountView => nameof(DeleteAccountView);

		public static string OrderDetailView => nameof(OrderDetailView);
		public static string OrderTrackingView => nameof(OrderTrackingView);

		public static string VerifyAccountConsultingUserTypeView => nameof(VerifyAccountConsultingUserTypeView);
		public static string VerifyAccountConsultingUserTypeCompletedView => nameof(VerifyAccountConsultingUserTypeCompletedView);
		
		public static string VerifyAccountChangePasswordSecurityQuestionView => nameof(VerifyAccountChangePasswordSecurityQuestionView);
		public static string NotificationsView => nameof(NotificationsView);
		public static string NotificationsWebView => nameof(NotificationsWebView);

		public static string MyElectronicDocumentsView => nameof(MyElectronicDocumentsView);

		public static string SalesAdvisorView => nameof(SalesAdvisorView);
		public static string AlliancesWebView => nameof(AlliancesWebView);
		public static string ContentSubCategoryView => nameof(ContentSubCategoryView);


		/// <summary>
		/// Casing is kept as written, so this returns "ClevertapPageView", which differs under
		/// ordinal comparison from any value spelled with a capital T.
		/// </summary>
		public static string ClevertapPageView => nameof(ClevertapPageView);

		public static string ManufacturersView => nameof(ManufacturersView);

		public static string FavoriteListView => nameof(FavoriteListView);

		public static string KitProductView => nameof(KitProductView);

		public static string OrderKitDetailView => nameof(OrderKitDetailView);

		public static string MyExternalOrdersView => nameof(MyExternalOrdersView);
		public static string MyOrdersOptionsView => nameof(MyOrdersOptionsView);
		public static string MyInvoicesDetailView => nameof(MyInvoicesDetailView);
		
		public static string CheckoutResumeView => nameof(CheckoutResumeView);
		public static string PaymentEndingView => nameof(PaymentEndingView);

		public static string CouponView => nameof(CouponView);

		/// <summary>
		/// A new entry that uses the pattern nameof(ItsOwnName) gets a value that stays in step
		/// with its identifier through later renames.
		/// </summary>
		public static string UpdateAppVersionView => nameof(UpdateAppVersionView);
    }
}
