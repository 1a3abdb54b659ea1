/*
 * Query request typed by MarkingSettingDTO; it adds no members.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class MarkingSettingRequestDTO : QueryRequest<MarkingSettingDTO>
    {
    }
}
