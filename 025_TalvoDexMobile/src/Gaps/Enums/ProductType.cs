namespace TalvoDex.Core.Constants.Enums;

/// <summary>
/// Gap (missing from the first commit): the product types whose name StoreViewModelBase compares with a banner
/// product's type code. KD is the dynamic kit, the code that the cart and the product detail test as "KD".
/// </summary>
public enum ProductType
{
    KD
}
