using System;
using System.Collections.Generic;

namespace TalvoDex.Core.DTO
{
    public class CityDTO
    {
        #region Constructors
        public CityDTO()
        {
            Neighborhood = new HashSet<NeighborhoodDTO>();
        }
        #endregion Constructors
        #region Public properties
        public Guid Id { get; set; }

        /// <summary>
        /// gets or sets the identifier for the state with which it is associated
        /// </summary>
        public Guid StateId { get; set; }

        /// <summary>
        /// gets or sets the reference code for the city 
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// gets or sets the name of the city 
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// gets or sets the value indicating if the city is deleted
        /// </summary>
        public Boolean IsDeleted { get; set; }

        /// <summary>
        /// gets or sets the state entity associated with the city
        /// </summary>
        public virtual StateDTO State { get; set; }

        /// <summary>
        /// gets or sets the collection of neighborhoods associated with the city
        /// </summary>
        public virtual ICollection<NeighborhoodDTO> Neighborhood { get; set; }

        #endregion Public properties
    }
}
