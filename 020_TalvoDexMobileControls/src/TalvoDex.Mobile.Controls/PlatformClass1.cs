/*
 * Declares an empty public class with no members, state or behavior.
 */
namespace TalvoDex.Mobile.Controls;

public class PlatformClass1
{
}
