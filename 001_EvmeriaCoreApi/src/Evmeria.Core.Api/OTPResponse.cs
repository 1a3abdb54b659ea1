/*
 * Holds a one-time code and its type. Datamap starts as an empty Container, so callers can add
 * entries without a null check.
 */
using Evmeria.Core.Shared;
using Evmeria.Core.Shared.Enums;
using System;

namespace Evmeria.Core.Api
{
    public class OTPResponse : DataResponseBase
    {
        public string Code { get; set; }

        public virtual OTPType Type { get; set; }

        public Container Datamap { get; set; } = new Container();
    }
}
