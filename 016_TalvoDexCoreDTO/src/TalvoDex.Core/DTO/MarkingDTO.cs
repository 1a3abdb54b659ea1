/*
 * A marking requested for a product at a branch office within an order. It holds the type,
 * position, font and font size ids, the message text, quantity and cost, the customer address, an
 * email flag and optional image data. The constructor gives each navigation object a fresh
 * instance, so all of them start non-null while their matching id fields stay Guid.Empty.
 */
using System;

namespace TalvoDex.Core.DTO
{
    public class MarkingDTO 
	{
		#region Properties
		public Guid Id { get; set; }
		public Guid ProductBranchOfficeId { get; set; }
		public Guid MarkingTypeId { get; set; }
		public string Message { get; set; }
		/// <summary>
		/// Image is only a flag. The image itself travels in ImageSize, ImageName and ImageContent
		/// further down.
		/// </summary>
		public bool Image { get; set; }
		public Guid MarkingPositionId { get; set; }
		public int Quantity { get; set; }
		public decimal MarkingCost { get; set; }
		public Guid FontId { get; set; }
		public Guid FontSizeId { get; set; }
		public Guid CustomerAddressId { get; set; }
		public Guid OrderId { get; set; }
		public bool SendEmail { get; set; }
		public MarkingPositionDTO MarkingPosition { get; set; }
		public MarkingTypeDTO MarkingType { get; set; }
		public bool IsDeleted { get; set; }
		public OrderDTO Order { get; set; }
		public ProductBranchOfficeDTO ProductBranchOffice { get; set; }
		#endregion

		#region Constructors
		public MarkingDTO()
		{
			MarkingPosition = new MarkingPositionDTO();
			MarkingType = new MarkingTypeDTO();
			ProductBranchOffice = new ProductBranchOfficeDTO();
			Order = new OrderDTO();
			// CustomerAddress is declared further down but is still set here, so every navigation
			// property is non-null on a new instance.
			CustomerAddress = new CustomerAddressDTO();
		}
		#endregion

		#region Complementary
		public long ImageSize { get; set; }
		public string ImageName { get; set; }
		/// <summary>
		/// ImageContent holds the image as a string, and this class does not set its encoding.
		/// </summary>
		public string ImageContent { get; set; }
		public CustomerAddressDTO CustomerAddress { get; set; }
		#endregion
	}
}
