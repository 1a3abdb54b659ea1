using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    /// <summary>
    /// Search Product Store Card DTO
    /// </summary>
    public class SearchPagedProductStoreCardDTO : PagedResult<ProductStoreCardDTO>
    {
        public List<UIMessageDTO> UIMessages { get; set; } = new List<UIMessageDTO>();

        /// <summary>
        /// Does it have more pages
        /// </summary>
        public bool HasMorePages { get; set; }

        /// <summary>
        /// Filter and section
        /// </summary>
        public FilterSectionCollectionDTO FilterSectionCollection { get; set; }

        /// <summary>
        /// Inital record for products page
        /// </summary>
        public int InitialRecord { get; set; }

        /// <summary>
        /// Final record for products page
        /// </summary>
        public int FinalRecord { get; set; }

        /// <summary>
        /// Amount of lines for product name
        /// </summary>
        public int ProductNameAmountLines { get; set; }

    }
}
