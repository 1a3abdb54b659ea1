/*
 * Country record with a code and a name that owns a collection of StateDTO children.
 */
using System;
using System.Collections.Generic;

namespace TalvoDex.Core.DTO
{
    public class CountryDTO
    {
        #region Constructors

        /// <summary>
        /// Because State starts as an empty HashSet, code can add states to a new country without a
        /// null check, and duplicate references are not stored twice.
        /// </summary>
        public CountryDTO()
        {
            State = new HashSet<StateDTO>();
        }

        #endregion

        #region Properties

        public Guid Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }

        #endregion

        #region Relationships

        public virtual ICollection<StateDTO> State { get; set; }

        #endregion
    }
}
