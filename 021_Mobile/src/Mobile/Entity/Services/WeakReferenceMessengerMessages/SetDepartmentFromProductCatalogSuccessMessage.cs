/*
 * String-valued message whose distinct type lets recipients register for it alone.
 */
namespace TalvoDex.Mobile.Entity
{
    public class SetDepartmentFromProductCatalogSuccessMessage : WeakReferenceMessengerMessages
    {
        public SetDepartmentFromProductCatalogSuccessMessage(string value) : base(value) { }
    }
}
