/*
 * Handler type that receives a BranchOfficeChangedArgs value and returns nothing.
 */
namespace TalvoDex.Mobile.Services.Helpers
{
    public delegate void BranchOfficeChangedEventHandler(BranchOfficeChangedArgs branchOfficeChangedArgs);
}
