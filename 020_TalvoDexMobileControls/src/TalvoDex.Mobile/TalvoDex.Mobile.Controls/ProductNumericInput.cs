/*
 * Quantity stepper for ordinary products: it never goes below one, reads its upper limit one-way
 * from MaxQuantity, and two-way binds Value to ItemQuantity. Decreasing also checks a flag in
 * secure storage and may undo the step right after applying it.
 */
namespace TalvoDex.Mobile.Controls;

public class ProductNumericInput : Telerik.Maui.Controls.RadNumericInput
{
    #region Constructors

    public ProductNumericInput()
    {
        Minimum = 1;
        Value = 1;
        IncreaseCommand = new Command(IncreaseCommandExecute);
        DecreaseCommand = new Command(DecreaseCommandExecute);
        ControlTemplate = GetControlTemplate();
        this.SetBinding(Telerik.Maui.Controls.RadNumericInput.ValueProperty, new Binding("ItemQuantity", BindingMode.TwoWay));
        // One-way because the bound item sets the cap; the control never writes a limit back.
        this.SetBinding(Telerik.Maui.Controls.RadNumericInput.MaximumProperty, new Binding("MaxQuantity", BindingMode.OneWay));
    }

    #endregion

    #region Methods

    private ControlTemplate GetControlTemplate()
    {
        Application.Current.Resources.TryGetValue("CustomRadNumericInputControlTemplate", out var templatePage);
        return templatePage as ControlTemplate;
    }

    private void DecreaseCommandExecute(object obj)
    {
        // A null value is set to 1 first, so decreasing from it fails the Minimum check and leaves
        // 1.
        if (Value == null)
            Value = 1;

        var newQty = Value - Step;

        if (newQty >= Minimum)
        {
            Value = newQty;
            // Blocks until secure storage returns the flag; a missing key yields null and the
            // decrease stands.
            var MarkingQtyError = SecureStorage.GetAsync("IsMarkingQuantityError").Result;
            if (MarkingQtyError != null && MarkingQtyError.Equals("true"))
            {
                // Adds exactly 1 rather than Step, so the decrease is fully reversed only when
                // Step is 1, for example 3 goes to 2 and then back to 3.
                Value = Value + 1;
            }
        }
    }

    private void IncreaseCommandExecute(object obj)
    {
        if (Value == null)
            Value = 1;

        var newQty = Value + Step;

        if (newQty <= Maximum)
            Value = newQty;
    }

    #endregion
}
