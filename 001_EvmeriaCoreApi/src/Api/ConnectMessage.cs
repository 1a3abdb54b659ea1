using Evmeria.Core.Serialization;

using System;
using System.Collections.Generic;

using Evmeria.Core.Extensions;

namespace Evmeria.Core.Api
{
    /// <summary>
    /// Represents a Connect Request Message for Evmeria Service Bus Programming Pattern.
    /// </summary>
    public class ConnectMessage
    {
        /// <summary>
        /// Gets or sets the data request.
        /// </summary>
        /// <value>The data request.</value>
        public ConnectMessageData Data { get; set; }

        /// <summary>
        /// Gets or sets the source platform content.
        /// </summary>
        /// <value>The source platform.</value>
        public string SourcePlatformContent { get; set; }

        /// <summary>
        /// Gets or sets the name of the source system.
        /// </summary>
        /// <value>The name of the source system.</value>
        public string SourceSystem { get; set; }

        /// <summary>
        /// Gets or sets the name of the destination system.
        /// </summary>
        /// <value>The name of the destination system.</value>
        public string DestinationSystem { get; set; }

        /// <summary>
        /// Gets or sets the date at ServiceBus receives the Connect Message.
        /// </summary>
        /// <value>The date.</value>
        public DateTime Date { get; set; }

        /// <summary>
        /// Gets or sets the label.
        /// </summary>
        /// <value>The label.</value>
        public string Label { get; set; }
    }

    public class ConnectMessageData
    {
        public string Payload { get; set; }

        public Dictionary<string, object> Parameters { get; set; }

        public  T GetPayload<T>()
        {
            return Payload.Deserialize<T>(SerializerType.Default);
        }
    }
}
