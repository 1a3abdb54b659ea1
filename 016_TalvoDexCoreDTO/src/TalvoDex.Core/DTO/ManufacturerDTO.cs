/*
 * Manufacturer record with an id, a long Code, a reference code, a name, a description, a Nit, an
 * address, a city id, and active and deleted flags.
 */
using System;

namespace TalvoDex.Core.DTO
{
    public class ManufacturerDTO 
	{
		#region Properties
		public Guid Id { get; set; }
		public long Code { get; set; }
		public string ReferenceCode { get; set; }
		public string Name { get; set; }
		public string Description { get; set; }
		public string Nit { get; set; }
		public string Address { get; set; }
		public Guid CityId { get; set; }
		public bool IsActive { get; set; }
		public bool IsDeleted { get; set; }
		/// <summary>
		/// City has no initialiser, so it stays null until assigned even when CityId is set.
		/// </summary>
		public CityDTO City { get; set; }
		#endregion
	}
}
