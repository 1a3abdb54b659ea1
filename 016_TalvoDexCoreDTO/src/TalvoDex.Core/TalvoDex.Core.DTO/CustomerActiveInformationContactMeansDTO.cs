/*
 * Empty class with no members that serves as the payload type of the save-changes response.
 */
namespace TalvoDex.Core.DTO
{
    public class CustomerActiveInformationContactMeansDTO
    {
    }
}
