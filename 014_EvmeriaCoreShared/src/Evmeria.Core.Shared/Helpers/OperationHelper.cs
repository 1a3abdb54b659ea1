namespace Evmeria.Core.Shared.Helpers;

public static class OperationHelper
{
    /// <summary>
    /// The name that an operation travels under in Data.Operation.Name: "Group.Operation".
    /// </summary>
    public static string GetOperationName(string groupName, string operationName) => $"{groupName}.{operationName}";
}
