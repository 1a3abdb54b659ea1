/*
 * Handler type that receives an AddressChangedArgs value and returns nothing.
 */
namespace TalvoDex.Mobile.Services.Helpers
{
    public delegate void AddressChangedEventHandler(AddressChangedArgs addressChangedArgs);
}
