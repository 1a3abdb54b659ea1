using System;
using Evmeria.Core.Api;
using TalvoDex.Core.DTO.Entity;


namespace TalvoDex.Core.DTO
{	
    /// <summary>
    /// Representa un DTO para el consumo del API
    /// </summary>	
    [Serializable]
    public partial class ProductDTO
    {
		/// <summary>
		/// Obtiene o establece el identificador del producto
		/// </summary>
        public Guid Id{get;set;}
		/// <summary>
		/// Obtiene o establece la Unidad de Medida registrada del Producto
		/// </summary>
        public Guid DefaultPurchaseUnitMeasureId{get;set;}
		/// <summary>
		/// Obtiene o establece el código
		/// </summary>
        public long Code{get;set;}
		/// <summary>
		/// Obtiene o establece los nombres de las imágenes
		/// </summary>
        public string ImageNames{get;set;}
		/// <summary>
		/// Obtiene o establece el código de referencia
		/// </summary>
        public string ReferenceCode{get;set;}
		/// <summary>
		/// Obtiene o establece la referencia del producto
		/// </summary>
        public string Reference{get;set;}
		/// <summary>
		/// Obtiene o establece el nombre del producto
		/// </summary>
        public string Name{get;set;}
		/// <summary>
		/// Obtiene o establece el nombre corto del producto
		/// </summary>
        public string ShortName{get;set;}
		/// <summary>
		/// Obtiene o establece las palabras claves del producto
		/// </summary>
        public string Keywords{get;set;}
		/// <summary>
		/// Obtiene o establece la descripción del producto
		/// </summary>
        public string Description{get;set;}
		/// <summary>
		/// Obtiene o establece el precio base de compra del producto
		/// </summary>
        public decimal PurchasePriceBase{get;set;}
		/// <summary>
		/// Obtiene o establece el precio base del producto
		/// </summary>
        public decimal BasePrice{get;set;}
		/// <summary>
		/// Obtiene o establece el precio del producto
		/// </summary>
        public decimal Price{get;set;}
		/// <summary>
		/// Obtiene o establece el nuevo precio
		/// </summary>
        public decimal NewPrice{get;set;}
		/// <summary>
		/// Obtiene o establece el porcentaje de decuento
		/// </summary>
        public decimal DiscountPercentage{get;set;}
		/// <summary>
		/// Obtiene o establece el descuento del proveedor
		/// </summary>
        public decimal SupplierDiscount{get;set;}
		/// <summary>
		/// Obtiene o establece el valor del descuento del proveedor
		/// </summary>
        public decimal SupplierDiscountValue{get;set;}
		/// <summary>
		/// Obtiene o establece el descuento comercial
		/// </summary>
        public decimal CommercialDiscount{get;set;}
		/// <summary>
		/// Obtiene o establece el valor del descuento comercial
		/// </summary>
        public decimal CommercialDiscountValue{get;set;}
		/// <summary>
		/// Obtiene o establece el identificador del grupo del impuesto
		/// </summary>
        public Guid TaxGroupId{get;set;}
		/// <summary>
		/// Obtiene o establece el valor del impuesto al consumo
		/// </summary>
        public decimal ConsumptionTax{get;set;}
		/// <summary>
		/// Obtiene o establece si se incluye el valor del consumo aplicado al precio
		/// </summary>
        public bool ApplyConsumptionTaxToPrice{get;set;}
		/// <summary>
		/// Obtiene o establece si está disponible para la venta
		/// </summary>
        public bool AvailableForSale{get;set;}
		/// <summary>
		/// Obtiene o establece el identificador del fabricante
		/// </summary>
        public Guid ManufacturerId{get;set;}
        /// <summary>
        /// Obtiene o establece el identificador del proveedor
        /// </summary>
        public Guid SupplierId { get; set; }
        /// <summary>
        /// Obtiene o establece el identificador de la marca del producto
        /// </summary>
        public Guid ProductBrandId{get;set;}
		/// <summary>
		/// Obtiene o establece el identificador del tipo de producto
		/// </summary>
        public Guid ProductTypeId{get;set;}
		/// <summary>
		/// Obtiene o establece la dentificacion de la unidad medida del producto
		/// </summary>
        public Guid? UnitMeasureId{get;set;}
        /// <summary>
        /// Obtiene o establece el orden del producto
        /// </summary>
        public int Sort{get;set;}
		/// <summary>
		/// Obtiene o establece si está habilitado
		/// </summary>
        public bool Enable{get;set;}
		/// <summary>
		/// Obtiene o establece si está eliminado
		/// </summary>
		public bool IsDeleted { get;set;}
        /// <summary>
        /// Obtiene o establece el valor del incentivo promocional, si es 0 no entra a la oferta del producto
        /// </summary>
        public decimal PromotionPrice { get; set; }
        /// <summary>
		/// Obtiene o establece el fabricante
		/// </summary>
        public ManufacturerDTO Manufacturer { get; set; }
        /// <summary>
		/// Obtiene o establece las palabras claves del producto
		/// </summary>
		public ProductKeywordsDTO ProductKeywords { get; set; }
        /// <summary>
		/// Obtiene o establece el precio del producto
		/// </summary>
		public string PriceFormatted { get; set; }
        /// <summary>
		/// Obtiene o establece el nuevo precio
		/// </summary>
		public string NewPriceFormatted { get; set; }
        /// <summary>
        /// obtiene o establece el nombre de la unidad de medida.
        /// </summary>
        public string UnitMeasure { get; set; }
        /// <summary>
		/// Obtiene o establece el nombre de la classificacion
		/// </summary>
        public string ClassificationName { get; set; }
        /// <summary>
        /// Obtiene o establece el nombre del departmento
        /// </summary>
        public string DepartmentName { get; set; }
        /// <summary>
        /// Obtiene o establece el codigo del BusinessUnit a donde pertenece el producto
        /// </summary>
        public string BusinessUnitCode { get; set; }
        /// <summary>
        /// Obtiene o establece el nombre del BusinessUnit a donde pertenece el producto
        /// </summary>
        public string BusinessUnitName { get; set; }
        /// <summary>
        /// Obtiene o establece el codigo del sitio a donde pertenece el producto
        /// </summary>
        public string SiteCode { get; set; }
        /// <summary>
        /// Obtiene o establece el nombre del sitio a donde pertenece el producto
        /// </summary>
        public string SiteName { get; set; }
        /// <summary>
        /// Obtiene o establece el nombre de la imagen del banner del producto
        /// </summary>
        public string ImageBannerProduct { get; set; }
        /// <summary>
        /// Obtiene o establece el nombre del distribuidor
        /// </summary>
        public string DistributorName { get; set; }
       /// <summary>
        /// Obtiene o establece el código de referencia del distribuidor
        /// </summary>
        public string DistributorReferenceCode { get; set; }
        /// <summary>
        /// Obtiene o establece el mensaje de entrega
        /// </summary>
        public string DeliveryMessage { get; set; }
        /// <summary>
        /// Obtiene o establece el nombre del fabricante del producto
        /// </summary>
        public string ManufacturerName { get; set; }
        /// <summary>
        /// Obtiene o establece la URL base de las imágenes
        /// </summary>
        public string ImageBaseUrl { get; set; }
        /// <summary>
        /// Identificador unico del producto en a base de datos
        /// </summary>
        public Guid? ProductId { get; set; }
        /// <summary>
        /// Imagees del producto en a base de datos
        /// </summary>
        public string[] ImageContent { get; set; }
        /// <summary>
        /// stock del producto en a base de datos
        /// </summary>
        public int Stock { get; set; }
        /// <summary>
        /// Obtiene o establece el stock máximo
        /// </summary>
        public int MaxQuantity { get; set; }
        /// <summary>
        /// Obtiene o establece el Orden en la categoria
        /// </summary>
        public int? PrincipalCategoryOrder { get; set; }
        /// <summary>
        /// Obtiene o establece el Orden en la categoria alterna 
        /// </summary>
        public int? AlternCategoryOrder { get; set; }
        /// <summary>
        /// Obtiene o establece el límite por cliente
        /// </summary>
        public int CustomerLimit { get; set; }
        /// <summary>
        /// Obtiene o establece el límite global
        /// </summary>
        public int GlobalLimit { get; set; }
        /// <summary>
        /// Obtiene o establece el límite de stock global
        /// </summary>
        public int GlobalLimitStock { get; set; }
        /// <summary>
        /// Obtiene o establece el límite a nivel de la unidad de negocio
        /// </summary>
        public int BusinessUnitLimit { get; set; }
        /// <summary>
        /// Obtiene o establece el límite a nivel de la sucursal
        /// </summary>
        public int BranchOfficeLimit { get; set; }
        /// <summary>
        /// Obtiene o establece el límite de stock a nivel de la unidad de negocio
        /// </summary>
        public int BusinessUnitLimitStock { get; set; }
        /// <summary>
        /// Obtiene o establece el límite de stock a nivel de la sucursal
        /// </summary>
        public int BranchOfficeLimitStock { get; set; }
        /// <summary>
        /// Obtiene o establece el descuento
        /// </summary>
        public decimal Discount { get; set; }
        /// <summary>
        /// Obtiene o establece el valor de descuento de cupón del cliente
        /// </summary>
        public decimal CouponDiscountValue { get; set; }
        /// <summary>
        /// Obtiene o establece el valor promedio de calificaciones dadas por los clientes a los productos
        /// </summary>
        public double Raiting { get; set; }
        /// <summary>
        /// Obtiene o establece la marca para indicar si el producto le perntenece al listado de favoritos
        /// </summary>
        public bool InFavoriteList { get; set; }
        /// <summary>
        /// Obtiene o establece la marca para indicar si el producto se se encuentra agotado
        /// </summary>
        public bool SoldOut { get; set; }
        /// <summary>
        /// Obtiene o establece la marca para indicar si el producto hace parte de la oferta
        /// </summary>
        public bool TargetedOffer { get; set; }
        /// <summary>
        /// Obtiene o establece la marca para indicar si el producto hace parte de la categoria principal
        /// </summary>
        public bool Informative { get; set; }
        /// <summary>
        /// Obtiene o establece la marca para indicar si el producto hace parte de una categoria alterna
        /// </summary>
        public bool? AlternCategory { get; set; }
        /// <summary>
        /// Obtiene o establece la marca para indicar si el producto hace parte de una categoria alterna 
        /// con la marca de categoria informativa
        /// </summary>
        public bool? AlternCategoryInformative { get; set; }
        /// <summary>
        /// Obtiene o establece la marca para indicar si el producto hace parte de la categoria principal
        /// </summary>
        public bool? PrincipalCategory { get; set; }
        /// <summary>
        /// Obtiene o establece la marca para indicar si el producto hace parte de la categoria principal
        /// con la marca de categoria informativa
        /// </summary>
        public bool? PrincipalCategoryInformative { get; set; }
        /// <summary>
        /// Obtiene o establece la categoría principal a la que pertence el producto
        /// </summary>
        public Guid? MainCategory { get; set; }
        /// <summary>
        /// Obtiene o establece las categorias a las que pertenece el producto
        /// </summary>
        public string Categories { get; set; }
        /// <summary>
        /// Obtiene o establece si el producto está disponible del catálogo
        /// </summary>
        public bool AvailableCatalog { get; set; }
        /// <summary>
        /// obtiene o establece el identificador de la sucursal
        /// </summary>
        public Guid BranchOfficeId { get; set; }
        /// <summary>
        /// Obtiene o establece al unidad de negocio a la que pertenece el producto
        /// </summary>
        public Guid BusinessUnitId { get; set; }
        /// <summary>
        /// Obtiene o establece la UM
        /// </summary>
        public string Pum { get; set; }
        /// <summary>
        /// Obtiene o establece el contenido
        /// </summary>
        public decimal? Content { get; set; }
        /// <summary>
        /// Obtiene o establece la unidad medida del contenido
        /// </summary>
        public string ContentUnitId { get; set; }
        /// <summary>
        /// Obtiene o establece la categoria del producto
        /// </summary>
        public string ProductCategory { get; set; }
        /// <summary>
        /// Obtiene o establece el grupo del producto
        /// </summary>
        public string ProductGroup { get; set; }
        /// <summary>
        /// Obtiene o establece el porcentanje de descuento formateado
        /// </summary>
        public string FormattedDiscountPercentage { get; set; }
        /// <summary>
        /// Campo no persisitente para indicar el estado marcado q no visto
        /// </summary>
        public bool IsMarking { get; set; }
        /// <summary>
        /// Campo no persisitente para indicar si el producto tiene imagen
        /// </summary>
        public bool IsImage { get; set; }
        /// <summary>
        /// Campo no persisitente para almacenar las palabras clave del producto
        /// </summary>
        public string Keyword { get; set; }
        /// <summary>
        /// Campo no persistent para guardar el valor de descuento por pronto pago
        /// </summary>
        public decimal EarlyPaymentAmount { get; set; }
        /// <summary>
        /// Obtiene o establece el internal id.
        /// </summary>
        public Guid InternalId { get; set; }
        /// <summary>
        /// Obtiene o establece la fecha definida para indicar cuando el producto debe pasar 
        /// a estado agotado durante el proceso de la venta
        /// </summary>
        public DateTime? DateSoldOut { get; set; }
    }
}
