/*
 * Builds operation name strings by passing each group's constant name and the property's own name
 * to OperationHelper.GetOperationName. Groups nest as static classes, and several reuse the same
 * member names (Get, GetAll, SaveChanges), so only the group name tells them apart. Every property
 * is expression-bodied, so the helper runs on each access rather than once.
 */
using Evmeria.Core.Shared.Helpers;

namespace Evmeria.Core.Shared;

public static class OperationNames
{
    /// <summary>
    /// For Security.Authenticate, nameof yields "Authenticate", so the call is
    /// GetOperationName("Security", "Authenticate"), and renaming a property here changes the
    /// string it produces.
    /// </summary>
    public static class Security
    {
        /// <summary>
        /// GroupName is a public const, so other assemblies compile its value into their own code,
        /// and a change reaches them only after they are rebuilt.
        /// </summary>
        public const string GroupName = "Security";
        public static string Authenticate => OperationHelper.GetOperationName(GroupName, nameof(Authenticate));
        public static string OAuthAuthenticate => OperationHelper.GetOperationName(GroupName, nameof(OAuthAuthenticate));
        public static string MobileAuthenticate => OperationHelper.GetOperationName(GroupName, nameof(MobileAuthenticate));
        public static string AccessLinkAuthenticate => OperationHelper.GetOperationName(GroupName, nameof(AccessLinkAuthenticate));
        public static string LogOff => OperationHelper.GetOperationName(GroupName, nameof(LogOff));
        public static string RecoverPassword => OperationHelper.GetOperationName(GroupName, nameof(RecoverPassword));
        public static string UpdatePassword => OperationHelper.GetOperationName(GroupName, nameof(UpdatePassword));
        public static string RefreshAccount => OperationHelper.GetOperationName(GroupName, nameof(RefreshAccount));
        public static string GenerateOTP => OperationHelper.GetOperationName(GroupName, nameof(GenerateOTP));
        public static string GenerateAccessLink => OperationHelper.GetOperationName(GroupName, nameof(GenerateAccessLink));
        public static string GenerateOneTimeAccessLink => OperationHelper.GetOperationName(GroupName, nameof(GenerateOneTimeAccessLink));
        public static string GenerateActivateAccountOTP => OperationHelper.GetOperationName(GroupName, nameof(GenerateActivateAccountOTP));
        public static string UnsubscribeAccount => OperationHelper.GetOperationName(GroupName, nameof(UnsubscribeAccount));
        public static string ActivateAccount => OperationHelper.GetOperationName(GroupName, nameof(ActivateAccount));
    }



    /// <summary>
    /// Holds only GetAll, which passes the same second argument as the other GetAll properties,
    /// with "SchedulerTask" as the group.
    /// </summary>
    public static class SchedulerTask
    {
        public const string GroupName = "SchedulerTask";

        public static string GetAll => OperationHelper.GetOperationName(GroupName, nameof(GetAll));
    }

    /// <summary>
    /// A single operation, in which nameof gives "GetCultureSettings" and it is paired with
    /// "Globalization".
    /// </summary>
    public static class Globalization
    {
        public const string GroupName = "Globalization";
        public static string GetCultureSettings => OperationHelper.GetOperationName(GroupName, nameof(GetCultureSettings));
    }

    /// <summary>
    /// BranchOffice and the groups after it share one shape, Get, GetAll and SaveChanges, each
    /// passing its own name with the group's name. Adding a group means copying this shape with a
    /// new GroupName, since nameof supplies only the member part.
    /// </summary>
    public static class BranchOffice
    {
        public const string GroupName = "BranchOffice";

        public static string Get => OperationHelper.GetOperationName(GroupName, nameof(Get));
        public static string GetAll => OperationHelper.GetOperationName(GroupName, nameof(GetAll));
        public static string SaveChanges => OperationHelper.GetOperationName(GroupName, nameof(SaveChanges));
    }

    public static class Company
    {
        public const string GroupName = "Company";

        public static string Get => OperationHelper.GetOperationName(GroupName, nameof(Get));
        public static string GetAll => OperationHelper.GetOperationName(GroupName, nameof(GetAll));
        public static string SaveChanges => OperationHelper.GetOperationName(GroupName, nameof(SaveChanges));
    }

    public static class PermissionsByRole
    {
        public const string GroupName = "PermissionsByRole";

        public static string Get => OperationHelper.GetOperationName(GroupName, nameof(Get));
        public static string GetAll => OperationHelper.GetOperationName(GroupName, nameof(GetAll));
        public static string SaveChanges => OperationHelper.GetOperationName(GroupName, nameof(SaveChanges));
    }

    public static class Role
    {
        public const string GroupName = "Role";

        public static string Get => OperationHelper.GetOperationName(GroupName, nameof(Get));
        public static string GetAll => OperationHelper.GetOperationName(GroupName, nameof(GetAll));
        public static string SaveChanges => OperationHelper.GetOperationName(GroupName, nameof(SaveChanges));
    }

    /// <summary>
    /// GroupName is a literal rather than nameof of the class, so renaming SystemDefUser would
    /// leave the string unchanged; here both are spelled alike.
    /// </summary>
    public static class SystemDefUser
    {
        public const string GroupName = "SystemDefUser";

        public static string Get => OperationHelper.GetOperationName(GroupName, nameof(Get));
        public static string GetAll => OperationHelper.GetOperationName(GroupName, nameof(GetAll));
        public static string SaveChanges => OperationHelper.GetOperationName(GroupName, nameof(SaveChanges));
    }

    public static class User
    {
        public const string GroupName = "User";

        public static string Get => OperationHelper.GetOperationName(GroupName, nameof(Get));
        public static string GetAll => OperationHelper.GetOperationName(GroupName, nameof(GetAll));
        public static string SaveChanges => OperationHelper.GetOperationName(GroupName, nameof(SaveChanges));
    }

    /// <summary>
    /// For UserType.SaveChanges the call receives ("UserType", "SaveChanges"), which differs from
    /// User.SaveChanges only in its first argument.
    /// </summary>
    public static class UserType
    {
        public const string GroupName = "UserType";

        public static string Get => OperationHelper.GetOperationName(GroupName, nameof(Get));
        public static string GetAll => OperationHelper.GetOperationName(GroupName, nameof(GetAll));
        public static string SaveChanges => OperationHelper.GetOperationName(GroupName, nameof(SaveChanges));
    }
}
