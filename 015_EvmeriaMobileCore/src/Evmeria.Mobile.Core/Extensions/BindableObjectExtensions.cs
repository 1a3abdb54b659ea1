/*
 * Applies a binding and returns the same object, so SetBinding calls can be chained while building
 * views or pages in code.
 */
namespace Evmeria.Mobile.Core.Extensions;

public static class BindableObjectExtensions
{
    public static View Binding(this View @object, BindableProperty targetProperty, BindingBase binding)
    {
        @object.SetBinding(targetProperty, binding);
        return @object;
    }

    public static ContentPage Binding(this ContentPage @object, BindableProperty targetProperty, BindingBase binding)
    {
        @object.SetBinding(targetProperty, binding);
        return @object;
    }
}
