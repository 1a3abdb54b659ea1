/*
 * Request envelope types. RequestBase holds the host, caller address, system id, culture, time and
 * headers. OperationRequestBase adds untyped Data, and DefaultOperationRequest makes it concrete.
 * OperationRequest and its generic form derive from RequestBase directly, each with its own typed
 * Data.
 */
using System;
using Evmeria.Core.Shared.Enums;

namespace Evmeria.Core.Api
{
    public abstract class RequestBase
    {
        #region Public Properties

        public string HostURL { get; set; }
        public string RemoteIpAddress { get; set; }
        public Guid SystemDefId { get; set; }
        public Culture Culture { get; set; }
        public DateTime DateTime { get; set; }
        public Headers Headers { get; set; }
        #endregion Public Properties
    }

    public abstract class OperationRequestBase : RequestBase
    {
        public OperationRequestBase()
        {
        }

        public OperationDataRequestBase Data { get; set; }
    }

    public class DefaultOperationRequest : OperationRequestBase
    {

    }

    public class OperationRequest : RequestBase
    {
        public OperationDataRequest Data { get; set; }
    }

    /// <summary>
    /// Its Data carries an OperationData&lt;TPayload&gt; holding the payload object itself.
    /// </summary>
    public class OperationRequest<TPayload> : RequestBase
    {
        public OperationDataRequest<TPayload> Data { get; set; }
        
    }
}
