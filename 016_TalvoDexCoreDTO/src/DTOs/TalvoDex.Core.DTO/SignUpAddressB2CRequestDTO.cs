using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    /// <summary>
    /// Address sign up request
    /// </summary>
    public class SignUpAddressB2CRequestDTO : SignUpB2CRequestDTO
    {
        /// <summary>
        /// Id of the customer to register
        /// </summary>
        public Guid CustomerId { get; set; }

        /// <summary>
        /// Address name
        /// </summary>
        public string SaveAddressAs { get; set; }

        /// <summary>
        /// Neighborhood 
        /// </summary>
        public Guid NeighborhoodId { get; set; }
        
        /// <summary>
        /// Another neighborhood in string format
        /// </summary>
        public string? Neighborhood { get; set; }

        /// <summary>
        /// Neighborhood name
        /// </summary>
        public string? NeighborhoodName { get; set; }

        /// <summary>
        /// Address additional info
        /// </summary>
        public string Complement { get; set; }

        /// <summary>
        /// Nomenclature street type
        /// </summary>
        public string StreetType { get; set; }

        /// <summary>
        /// Nomenclature street name
        /// </summary>
        public string Street { get; set; }

        /// <summary>
        /// Cross street
        /// </summary>
        public string StreetIntersection { get; set; }

        /// <summary>
        /// Nomenclature numeric 
        /// </summary>
        public string StreetNumber { get; set; }

        /// <summary>
        /// Address name of the customer
        /// </summary>
        public string Address { get; set; }

        /// <summary>
        /// Postal code
        /// </summary>
        public string? PostalCode { get; set; }

        /// <summary>
        /// Address longitude
        /// </summary>
        public double Longitude { get; set; }

        /// <summary>
        /// Address latitude
        /// </summary>
        public double Latitude { get; set; }
    }
}
