namespace TalvoDex.Core.Shared.Enums
{
    /// <summary>
    /// Error codes that the store cart operations answer with.
    /// </summary>
    public enum StoreCartErrorCode
    {
        COUPON_ERROR,
        COUPON_ERROR_REMOVE,
        STORECART_ERROR_REQUIRES_MERGE
    }
}
