namespace TalvoDex.Core.Shared.Enums
{
    public enum MapToStoreCartEnum
    {
        None = 0,
        RecalculateStoreCart,
        StoreCartValidations,
        StoreCreateOrder
    }
}
