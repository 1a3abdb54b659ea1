using Evmeria.Core.Configuration.Settings;
using Evmeria.Core.Extensions;
using Evmeria.Core.Serialization;

namespace Evmeria.Core.Api
{
    /// <summary>
    /// Represents a data response object.
    /// </summary>
    public class DataResponse : DataResponseBase
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets the serialized data.
        /// </summary>
        /// <value>The serialized data.</value>
        public string SerializedData { get; set; }

        /// <summary>
        /// Store the culture settings to be used at the client.
        /// </summary>
        public CultureSetting CultureSettings { get; set; } = new CultureSetting();
        #endregion Public Properties
    }

    public class DataResponse<TPayload> : DataResponse
    {
        private TPayload _payload;
        private bool _deserializedPayload;

        /// <summary>
        /// Gets the deserialized payload.
        /// </summary>
        public TPayload Payload
        {
            get
            {
                if (_deserializedPayload)
                {
                    return _payload;
                }
                _payload = SerializedData.Deserialize<TPayload>(SerializerType.Default);
                _deserializedPayload = true;
                return _payload;
            }
        }
    }
}
