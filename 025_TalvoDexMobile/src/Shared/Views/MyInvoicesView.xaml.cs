/*
 * Code-behind for an invoice list page that keeps the view model's selected-invoice count in step
 * with the list selection. It passes the selected invoices on for a payment summary when the
 * button is clicked, and reloads invoices on pull-to-refresh. Each handler fetches the view model
 * again rather than keeping it in a field.
 */
using Microsoft.Maui.Controls.Xaml;
using TalvoDex.Core.DTO.Entity;
using TalvoDex.Core.FrontOffice;
using TalvoDex.Mobile.Shared.ViewModels;
using Telerik.Maui.Controls.Compatibility.DataControls.ListView;
using System.Collections.ObjectModel;

namespace TalvoDex.Mobile.Shared.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyInvoicesView : Evmeria.Mobile.Core.ContentPage
    {
        public MyInvoicesView()
        {
            // The selection hook is attached after this call, which creates the list control.
            InitializeComponent();
            ((ObservableCollection<object>)this.uxInvoicesRadListView.SelectedItems).CollectionChanged += SelectedItems_CollectionChanged;
        }

        private async void uxRadButton_Clicked(object sender, EventArgs e)
        {
            var viewmodel = this.GetViewModel<MyInvoicesViewModel>();
            var listaProcesar = new List<CustomerInvoicePaymentDetailDTO>();
            if (((ObservableCollection<object>)this.uxInvoicesRadListView.SelectedItems).Count > 0)
            {
                foreach (CustomerInvoicePaymentDetailDTO selected in (ObservableCollection<object>)this.uxInvoicesRadListView.SelectedItems)
                {
                    // This changes the same objects the list shows, so every selected invoice
                    // starts with a paid amount of zero.
                    selected.InvoicePaid = 0;
                    listaProcesar.Add(selected);
                }
            }

            // Runs even when nothing is selected, passing an empty list.
            await viewmodel.ProcessToResumenPaymentAsync(listaProcesar);
        }
        private void SelectedItems_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            var view = this.GetViewModel<MyInvoicesViewModel>();
            // Recounted on every add or remove, so the total follows single changes and clears
            // alike.
            view.TotalInvoiceSelected = ((ObservableCollection<object>)this.uxInvoicesRadListView.SelectedItems).Count;
        }

        private async void uxInvoicesRadListView_RefreshRequested(object sender, PullToRefreshRequestedEventArgs e)
        {
            var viewmodel = this.GetViewModel<MyInvoicesViewModel>();
            await viewmodel.LoadInvoicesAsync();
            // Stops the refresh indicator only after loading has finished.
            this.uxInvoicesRadListView.EndRefresh(true);
        }
    }
}
