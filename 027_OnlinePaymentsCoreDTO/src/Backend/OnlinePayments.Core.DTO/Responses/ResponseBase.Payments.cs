namespace OnlinePayments.Core
{
    /// <summary>
    /// The outcome of a call to the online payments service.
    /// </summary>
    public class ResponseBase
    {
        public bool Success { get; set; }
    }
}
