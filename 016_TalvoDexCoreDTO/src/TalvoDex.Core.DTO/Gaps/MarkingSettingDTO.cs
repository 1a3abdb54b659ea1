/*
 * Marking settings; the type declares no members.
 */
namespace TalvoDex.Core.DTO
{
    public class MarkingSettingDTO
    {
    }
}
