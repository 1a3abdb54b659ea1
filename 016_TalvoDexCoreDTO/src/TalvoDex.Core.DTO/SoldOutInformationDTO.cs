namespace TalvoDex.Core.DTO
{
    public class SoldOutInformationDTO
    {
        /// <summary>
        /// Sold Out Label
        /// </summary>
        public string SoldOutLabel { get; set; }

        /// <summary>
        /// Related Label
        /// </summary>
        public string? RelatedLabel { get; set; }

        /// <summary>
        /// Has CategoryId Related Label
        /// </summary>
        public bool HasCategoryIdRelated => CategoryNavigationInformation != null;

        /// <summary>
        /// Navigation Information for Category
        /// </summary>
        public CardNavigationInformationDTO? CategoryNavigationInformation { get; set; }
    }

}
