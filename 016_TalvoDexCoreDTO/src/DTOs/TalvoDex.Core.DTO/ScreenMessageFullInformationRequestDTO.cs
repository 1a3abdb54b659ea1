namespace TalvoDex.Core.DTO
{
    /// <summary>
    /// Screen Message Configuration Request
    /// </summary>
    public class ScreenMessageFullInformationRequestDTO
    {

        /// <summary>
        /// Customer address identifier
        /// </summary>
        public Guid CustomerAddressId { get; set; }


    }
}
