using Evmeria.Core.Serialization;

using Evmeria.Core.Extensions;

using Newtonsoft.Json;

namespace Evmeria.Core.Api
{
    /// <summary>
    /// Represents an Operation Enquiry..
    /// </summary>
    public class OperationData
    {
        public OperationData(string payload)
        {
            Payload = payload;
        }
        [JsonProperty]
        private string Payload { get; }

        public TPayload GetPayload<TPayload>(Account account = null)
        {
            var result = Payload.Deserialize<TPayload>(SerializerType.Default);
            if (typeof(TPayload).IsSubclassOf(typeof(PayloadBase)))
            {
                (result as PayloadBase).Account = account;
            }
            return result;
        }
    }

    public class Operation
    {
        public Operation()
        {

        }
        /// <summary>
        /// Operation name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name { get; set; }
        /// <summary>
        /// Gets or sets the name of the group.
        /// </summary>
        /// <value>
        /// The name of the group.
        /// </value>
        public string GroupName { get; set; }
        /// <summary>
        /// Gets or sets the serialized payload.
        /// </summary>
        /// <value>
        /// The serialized payload.
        /// </value>
        public string Payload { get; set; }
    }

    public class OperationData<TPayload>
    {
        public OperationData(TPayload payload)
        {
            Payload = payload;
        }

        public TPayload Payload { get; }
    }
}
