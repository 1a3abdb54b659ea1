namespace OnlinePayments.Core.Shared
{
    /// <summary>
    /// Enumerado parseado desde status obtenido de WSO.
    /// </summary>
    public enum ResponseType
    {
        Approved,
        Error,
        Cancelled,
        Duplicated,
        InvalidStoken,
        Pending,
        Rejected,
        UndefinedStatus,
        Abandoned,
        Disparity
    }
}
