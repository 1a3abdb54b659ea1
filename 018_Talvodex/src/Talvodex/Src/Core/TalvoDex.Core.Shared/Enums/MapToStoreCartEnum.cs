/*
 * Store-cart steps numbered None 0 to Payment 6. Validate is 2, and Create equals Payment, 6, not
 * StoreCreateOrder, 3.
 */
namespace TalvoDex.Core.Shared.Enums
{
    public enum MapToStoreCartEnum
    {
        None = 0,
        RecalculateStoreCart,
        StoreCartValidations,
        StoreCreateOrder,
        AddToCart,
        Checkout,
        Payment,
        RECALCULATE_STORECART_INFORMATION = RecalculateStoreCart,
        Validate = StoreCartValidations,
        Create = Payment
    }
}
