/*
 * Quantity stepper for kit items: it starts at zero, replaces the built-in increase and decrease
 * buttons with commands that stay within Minimum and Maximum, and two-way binds Value to
 * ItemQuantity so every step is written back to the bound item.
 */
namespace TalvoDex.Mobile.Controls;

public class ProductKitNumericInput : Telerik.Maui.Controls.RadNumericInput
{
    #region Constructors

    public ProductKitNumericInput()
    {
        Value = 0;
        Minimum = 0;
        IncreaseCommand = new Command(IncreaseCommandExecute);
        DecreaseCommand = new Command(DecreaseCommandExecute);
        ControlTemplate = GetControlTemplate();
        this.SetBinding(Telerik.Maui.Controls.RadNumericInput.ValueProperty, new Binding("ItemQuantity", BindingMode.TwoWay));
    }

    #endregion

    #region Methods

    private ControlTemplate GetControlTemplate()
    {
        // If the app resources lack this key, the lookup yields null and the control keeps no
        // custom template.
        Application.Current.Resources.TryGetValue("CustomKitRadNumericInputControlTemplate", out var templatePage);
        return templatePage as ControlTemplate;
    }

    private void DecreaseCommandExecute(object obj)
    {
        // A null value counts as zero, so decreasing from it stays at zero because zero minus Step
        // falls below Minimum.
        if (Value == null)
            Value = 0;

        var newQty = Value - Step;

        if (newQty >= Minimum)
            Value = newQty;
    }

    private void IncreaseCommandExecute(object obj)
    {
        // A null value is first set to 1 before Step is added, so one tap with Step 1 gives 2.
        if (Value == null)
            Value = 1;

        var newQty = Value + Step;

        if (newQty <= Maximum)
            Value = newQty;
    }

    #endregion
}
