/*
 * Plain request that carries an email and a phone number as strings.
 */
namespace TalvoDex.Core.DTO
{
    public class CustomerActiveInformationContactMeansSaveChangesRequestDTO
    {
        public string Email { get; set; }
        public string PhoneNumber { get; set; }
    }
}
