/*
 * A list of users that can be created empty or copied from any sequence.
 */
using System.Collections.Generic;

namespace Evmeria.Core.Api
{
    public class UserCollection : List<User>
    {
        public UserCollection() : base() { }

        public UserCollection(IEnumerable<User> collection) : base(collection) { }
    }
}
