using Evmeria.Core.Api;
using TalvoDex.Core.Shared.Enums;

namespace TalvoDex.Core.DTO
{

    /// <summary>
    /// Search store request
    /// </summary>
    public class SearchStoreRequestDTO : PagedRequest
    {
        /// <summary>
        /// Initial quantity of products to shows
        /// </summary>
        public int InitialRecord { get; set; }

        /// <summary>
        /// Final quantity of products to shows
        /// </summary>
        public int FinalRecord { get; set; }

        /// <summary>
        /// Id Category
        /// </summary>
        public Guid CategoryId { get; set; }

        /// <summary>
        /// Key Word to execute a search
        /// </summary>
        public string? Name { get; set; }

        /// <summary>
        /// Id or DistributorReferenceCode
        /// </summary>
        public string? DistributorReferenceCode { get; set; }

        /// <summary>
        /// Exclude the targeted offer filter
        /// </summary>
        public bool ExcludeTargetedOfferFilter { get; set; }

        /// <summary>
        /// Sort to order search
        /// </summary>
        public SortSetting SortSetting { get; set; }

        /// <summary>
        /// Filter to filter search
        /// </summary>
        public FilterSetting FilterSetting { get; set; }

        public StoreFilterParametersDTO FilterParameters { get; set; } = new StoreFilterParametersDTO();

        public Guid BusinessUnitId { get; set; }
        public Guid BranchOfficeId { get; set; }
        public Guid CustomerAddressId { get; set; }

        public Guid SourceId { get; set; }

        public string SourceType { get; set; }
    }
}
