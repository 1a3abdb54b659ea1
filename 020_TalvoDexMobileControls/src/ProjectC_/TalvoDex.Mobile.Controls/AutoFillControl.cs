/*
 * Entry subclass that adds no behavior; its constructor is empty.
 */
namespace TalvoDex.Mobile.Controls;

public class AutoFillControl : Entry
{
    public AutoFillControl()
    {

    }
}
