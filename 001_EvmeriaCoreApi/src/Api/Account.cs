/*
 * Binds a token and a user to one system definition, which the constructor looks up in the user's
 * SystemDefs by id; IsAuthenticated needs both a token and a user.
 */
using Evmeria.Core.Shared;

namespace Evmeria.Core.Api
{
    public class Account
    {
        public Container Datamap { get; set; } = new Container();

        public Account(System.Guid systemDefId, Token token, User user)
        {
            Token = token;
            User = user;
            this.SystemDefId = systemDefId;
            // A null user or null SystemDefs gives a null SystemDef.
            SystemDef = (user?.SystemDefs)?[systemDefId];
        }

        /// <summary>
        /// Empty id and no token, so IsAuthenticated is false.
        /// </summary>
        public static Account Default => new(System.Guid.Empty, null, new User());
        public System.Guid SystemDefId { get; }
        public SystemDef SystemDef { get; }
        public Token Token { get; }
        public User User { get; }

        public bool IsAuthenticated => Token != null && User != null;
    }
}
