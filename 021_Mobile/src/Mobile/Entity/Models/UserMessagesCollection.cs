/*
 * Observable list of user messages; the seeding constructor takes a List, not just any sequence.
 */
using Evmeria.Core.Mvvm;
using System.Collections.Generic;

namespace TalvoDex.Mobile.Entity
{
    public class UserMessagesCollection : ObservableList<UserMessage>
    {
        public UserMessagesCollection() { }

        public UserMessagesCollection(List<UserMessage> collection)
            : base(collection) { }
    }
}
