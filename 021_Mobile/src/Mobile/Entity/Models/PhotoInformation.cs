/*
 * Extends the inherited file information with a registration image type code for the photo.
 */
using Evmeria.Core.Shared.Enums;
using TalvoDex.Core.DTO;
using TalvoDex.Core.Shared.Enums;

namespace TalvoDex.Mobile.Entity
{
    public class PhotoInformation : FileInformation
    {       
        public RegistrationImageTypeCode FileType { get; set; }     
    }
}
