/*
 * Assigns each card brand an explicit integer, zero through six.
 */
namespace TalvoDex.Mobile.Resources.Helpers;

public enum CardType
{
    Visa = 0,
    Amex = 1,
    Master = 2,
    Diners = 3,
    Discover = 4,
    JCB = 5,
    NotRecognized = 6,
}
