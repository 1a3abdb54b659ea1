/*
 * Defines queue kinds as EnumType values, each identified by a string id.
 */
using Evmeria.Core.Shared.Enums;
using Evmeria.Core.Api.Enums;
namespace Evmeria.Core.Api
{
    public class QueueType : EnumType<QueueType>
    {
        public QueueType(string enumTypeId) : base(enumTypeId) { }
    }
}
