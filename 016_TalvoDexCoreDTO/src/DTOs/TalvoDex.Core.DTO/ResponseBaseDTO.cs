namespace TalvoDex.Core.DTO
{
    /// <summary>
    /// Base class for server responses
    /// </summary>
    public class ResponseBaseDTO
    {
        /// <summary>
        /// Process result
        /// </summary>
        public bool Successful { get; set; }

        /// <summary>
        /// User message
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// Exception message if exists
        /// </summary>
        public string ExceptionMessage { get; set; }

        /// <summary>
        /// Error code
        /// </summary>
        public string ErrorCode { get; set; } = string.Empty;
    }
}
