namespace TalvoDex.Core.DTO
{
    public partial class ProductDTO
    {
    }
}
