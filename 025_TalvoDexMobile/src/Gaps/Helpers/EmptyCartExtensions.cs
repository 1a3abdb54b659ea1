using TalvoDex.Core.Shared.Enums;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Resources;

namespace TalvoDex.Mobile.Shared;

/// <summary>
/// Gap (missing from the first commit): the texts that the empty cart shows, from the AppResources keys
/// EmptyCartExtensions_*: the empty cart, and the cart emptied by orders just placed (success, several successes, or a
/// payment still pending).
/// </summary>
public static class EmptyCartExtensions
{
    public static void SetDefaults(this EmptyCartInfoUI emptyCartInfo)
    {
        emptyCartInfo.Label1 = AppResources.EmptyCartExtensions_ShoppingCartEmpty_Message;
        emptyCartInfo.Label2 = AppResources.EmptyCartExtensions_ShoppingCartEmpty_DetailMessage;
    }

    public static void SetOrderProcessed(EmptyCartInfoUI emptyCartInfo, IList<OrderStatus> orderStatus)
    {
        if (orderStatus.Any(s => s == OrderStatus.OrderWithoutPayment))
        {
            emptyCartInfo.Label1 = AppResources.EmptyCartExtensions_TransactionPending_Message;
            emptyCartInfo.Label2 = AppResources.EmptyCartExtensions_TransactionPending_DetailMessage;
            return;
        }
        emptyCartInfo.Label1 = orderStatus.Count > 1
            ? AppResources.EmptyCartExtensions_MultipleTransactionSuccess_Message
            : AppResources.EmptyCartExtensions_TransactionSuccess_Message;
        emptyCartInfo.Label2 = AppResources.EmptyCartExtensions_TransactionSuccess_DetailMessage;
    }
}
