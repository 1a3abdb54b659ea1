/*
 * Wraps a queue message. The typed Payload is ignored by JSON, so only Type and the
 * SerializedPayload string are serialized.
 */
using Newtonsoft.Json;
using System;
using Evmeria.Core.Extensions;

namespace Evmeria.Core.Api
{
    public class QueuePaylod
    {
        public QueueType Type { get; set; }

        public string SerializedPayload { get; set; }
    }

    public class QueuePaylod<TPayload> : QueuePaylod where TPayload : class
    {
        [JsonIgnore]
        public TPayload Payload
        {
            get
            {
                if (!SerializedPayload.IsNullOrEmpty())
                {
                    // Each read deserializes anew, so changes to a returned object are lost unless
                    // it is assigned back. An empty or null string gives null.
                    return SerializedPayload.FromJSON<TPayload>();
                }
                return default(TPayload);
            }
            set
            {
                // Assigning null clears the stored string to null.
                SerializedPayload = value?.ToJSON();
            }
        }
    }
}
