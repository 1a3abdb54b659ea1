using TalvoDex.Mobile.Shared.ViewModels;
using Evmeria.Core.Extensions;

namespace TalvoDex.Mobile.Shared.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class MyInvoicesDetailView : Evmeria.Mobile.Core.ContentPage
{
    private MyInvoicesDetailViewModel ViewModel => GetViewModel<MyInvoicesDetailViewModel>();

    public MyInvoicesDetailView()
	{
		InitializeComponent();
	}

    private void uxPaymentValueRadEntry_TextChanged(object sender, TextChangedEventArgs e)
    {
        var control = sender as Telerik.Maui.Controls.RadEntry;

        var bindingContext = control.BindingContext;
        if (bindingContext != null && bindingContext is TalvoDex.Core.DTO.Entity.CustomerInvoicePaymentDetailDTO invoice)
        {
            if (control != null)
            {
                decimal parsedValue = 0;
                // Parsear el valor editado por el usuario.
                if (decimal.TryParse(control.Text, out parsedValue))
                {
                    // Asignar el nuevo valor formateado al Text del entry.
                    control.Text = string.Format("{0:N0}", parsedValue);
                    // Ajustar la posición del cursor al final del texto.
                    control.CursorPosition = control.Text.Length;
                    // Asignar el nuevo valor formateado al campo correspondiente del binding context.
                    if (invoice != null)
                        invoice.InvoicePaid = parsedValue;
                }
                else
                {
                    // Si el valor no es válido, limpiar el entry.
                    control.Text = string.Empty;
                    // Asignar un valor predeterminado al campo correspondiente del binding context.
                    if (invoice != null)
                        invoice.InvoicePaid = decimal.Zero;
                }
            }
        }
        ViewModel.SetTotalFormatted();
    }

    private void uxPayTotalCheckbox_CheckedChanged(object sender, CheckedChangedEventArgs e)
    {
        var checkBox = sender as CheckBox;
        TalvoDex.Core.DTO.Entity.CustomerInvoicePaymentDetailDTO invoice = (TalvoDex.Core.DTO.Entity.CustomerInvoicePaymentDetailDTO)checkBox.BindingContext;

        if (checkBox.IsChecked)
        {
            if (invoice.ApplyEarlyPaymentDiscount)
            {
                // Calcula el valor del descuento por pronto pago
                decimal discount = invoice.InvoiceDiscountPp.GetValueOrDefault(decimal.Zero);

                // Calcula el saldo pagado si se marca el checkbox.
                // Resta el descuento por pronto pago al total de factura
                invoice.InvoicePaid = invoice.InvoiceBalance - discount;
            }
            else
            {
                // Calcula el saldo total pagado si se marca el checkbox.
                // Resta el total de factura
                invoice.InvoicePaid = invoice.InvoiceBalance;
            }
        }
        else
        {
            // Calcula el saldo total pagado si se desmarca el checkbox.
            invoice.InvoicePaid = decimal.Zero;
        }
        ViewModel.SetTotalFormatted();
    }

    private void uxPaymentValueRadEntry_Focused(object sender, FocusEventArgs e)
    {
        Telerik.Maui.Controls.RadEntry control = sender as Telerik.Maui.Controls.RadEntry;
        if (control.Text.IsNotNullOrEmpty())
        {
            if (control.Text.Equals("0"))
                control.Text = "";
        }
    }
}
