/*
 * A numeric input for catalog quantities whose value and upper bound come from the binding
 * context. Its increase and decrease commands step by Step, and a step that would leave the
 * Minimum–Maximum range is dropped rather than clamped. The control template is looked up from
 * application resources.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Storage;
using Telerik.Maui.Controls;

namespace TalvoDex.Mobile.Controls
{
    public class ProductCatalogNumericInput : RadNumericInput
    {
        public ProductCatalogNumericInput()
        {
            Minimum = 0;
            Value = 0;
            IncreaseCommand = new Command(IncreaseCommandExecute);
            DecreaseCommand = new Command(DecreaseCommandExecute);
            ControlTemplate = GetControlTemplate();
            // Two-way, so each step written to Value flows back to ItemQuantity.
            SetBinding(ValueProperty, new Binding("ItemQuantity", mode: BindingMode.TwoWay));
            SetBinding(MaximumProperty, new Binding("MaxQuantity", mode: BindingMode.OneWay));
        }

        private ControlTemplate GetControlTemplate()
        {
            // A missing resource or a non-template entry yields null.
            Application.Current.Resources.TryGetValue("CustomProductCatalogRadNumericInputControlTemplate", out var result);
            return result as ControlTemplate;
        }

        private void DecreaseCommandExecute(object obj)
        {
            // An empty value is first set to 1 on the control itself, so with Step 1 it then drops
            // to 0.
            double? value = Value ??= 1;
            double? newResult = value - Step;
            if (newResult >= Minimum)
            {
                Value = newResult;
                // Hack to solve the adding and subtracting quantities issue when it is being marked with laser, we hardcode it because the client said that the marking
                // cant be turned off for this products.
                if (SecureStorage.GetAsync("IsMarkingQuantityError").Result?.Equals("true") ?? false)
                {
                    // This restores the step, so with Step 1 the value ends unchanged.
                    Value += 1;
                }
            }
        }

        private void IncreaseCommandExecute(object obj)
        {
            double? value = Value ??= 1;
            double? newResult = value + Step;
            if (newResult <= Maximum)
            {
                Value = newResult;
            }
        }
    }
}
