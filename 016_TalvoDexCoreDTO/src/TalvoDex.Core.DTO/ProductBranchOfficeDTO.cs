using System;

namespace TalvoDex.Core.DTO
{
    public class ProductBranchOfficeDTO
    {
        ////
        // Obtiene o establece el identificador del producto en la sucursal.
        ////
        public Guid Id { get; set; }

        ////
        // Obtiene o establece el identificador del producto.
        ////
        public Guid ProductId { get; set; }

        ////
        // Obtiene o establece el identificador de la sucursal.
        ////
        public Guid BranchOfficeId { get; set; }

        ////
        // Obtiene o establece el identificador de la unidad de medida por defecto en las compras.
        ////
        public Guid DefaultPurchaseUnitMeasureId { get; set; }

        ////
        // Obtiene o establece el código.
        ////
        public long Code { get; set; }

        ////
        // Obtiene o establece el código de referencia.
        ////
        public string ReferenceCode { get; set; }

        ////
        // Obtiene o establece la referencia del producto.
        ////
        public string Reference { get; set; }

        ////
        // Obtiene o establece el nombre del producto.
        ////
        public string Name { get; set; }

        ////
        // Obtiene o establece el nombre corto del producto.
        ////
        public string ShortName { get; set; }

        ////
        // Obtiene o establece la descripción del producto.
        ////
        public string Description { get; set; }

        ////
        // Obtiene o establece el número de calificaciones.
        ////
        public long ReviewsCount { get; set; }

        ////
        // Obtiene o establece la calificación promedio.
        ////
        public decimal RatingAverage { get; set; }

        ////
        // Obtiene o establece el precio base de compra.
        ////
        public decimal PurchasePriceBase { get; set; }

        ////
        // Obtiene o establece el precio base.
        ////
        public decimal BasePrice { get; set; }

        ////
        // Obtiene o establece el precio.
        ////
        public decimal Price { get; set; }

        ////
        // Obtiene o establece el precio nuevo.
        ////
        public decimal NewPrice { get; set; }

        ////
        // Obtiene o establece el porcentaje de descuento.
        ////
        public decimal DiscountPercentage { get; set; }

        ////
        // Obtiene o establece el descuento del proveedor.
        ////
        public decimal SupplierDiscount { get; set; }

        ////
        // Obtiene o establece el valor del descuento del proveedor.
        ////
        public decimal SupplierDiscountValue { get; set; }

        ////
        // Obtiene o establece el descuento comercial.
        ////
        public decimal CommercialDiscount { get; set; }

        ////
        // Obtiene o establece el valor del descuento comercial.
        ////
        public decimal CommercialDiscountValue { get; set; }

        ////
        // Obtiene o establece el identificador del grupo tributario.
        ////
        public Guid TaxGroupId { get; set; }

        ////
        // Obtiene o establece el valor del impuesto al consumo.
        ////
        public decimal ConsumptionTax { get; set; }

        ////
        // Obtiene o establece el stock máximo.
        ////
        public int MaxStock { get; set; }

        ////
        // Obtiene o establece el stock mínimo.
        ////
        public int MinStock { get; set; }

        ////
        // Obtiene o establece la fecha de inicio de los límites.
        ////
        public DateTime? LimitStartDate { get; set; }

        ////
        // Obtiene o establece la fecha de fin de los límites.
        ////
        public DateTime? LimitEndDate { get; set; }

        ////
        // Obtiene o establece si se debe aplicar el impuesto al consumo al precio.
        ////
        public bool ApplyConsumptionTaxToPrice { get; set; }

        ////
        // Obtiene o establece si está disponible en el catálogo.
        ////
        public bool AvailableCatalog { get; set; }

        ////
        // Obtiene o establece el identificador del fabricante.
        ////
        public Guid ManufacturerId { get; set; }

        ////
        // Obtiene o establece el identificador de la marca del producto.
        ////
        public Guid ProductBrandId { get; set; }

        ////
        // Obtiene o establece el identificador de la unidad de negocio.
        ////
        public Guid BusinessUnitId { get; set; }

        ////
        // Obtiene o establece el identificador del tipo del producto.
        ////
        public Guid ProductTypeId { get; set; }

        ////
        // Obtiene o establece el identificador de la unidad medida del producto.
        ////
        public Guid ProductUnitMeasureId { get; set; }

        ////
        // Obtiene o establece el orden.
        ////
        public int Sort { get; set; }

        ////
        // Obtiene o establece si está habilitado.
        ////
        public bool Enable { get; set; }

        public bool TargetedOffer { get; set; }

        ////
        // Obtiene o establece si está eliminado.
        ////
        public bool IsDeleted { get; set; }

        ////
        // Obtiene o establece el código de referencia del distribuidor
        ////
        public string DistributorReferenceCode { get; set; }

        ////
        // Obtiene o establece el nombre del distribuidor
        ////
        public string DistributorName { get; set; }

        ////
        // Obtiene o establece la cantidad de ventas que tiene el productos
        ////
        public int SalesCount { get; set; }

        ////
        // Obtiene o establece la UM
        ////
        public string Pum { get; set; }

        ////
        // Obtiene o establece el contenido
        ////
        public decimal? Content { get; set; }

        ////
        // Obtiene o establece la unidad medida del contenido
        ////
        public string ContentUnitId { get; set; }

        ////
        // Obtiene o establece la categoria del producto
        ////
        public string ProductCategory { get; set; }

        ////
        // Obtiene o establece el grupo del producto
        ////
        public string ProductGroup { get; set; }

        ////
        // Obtiene o establece el orden
        ////
        public string SortString { get; set; }

        ////
        // Obtiene o establece el almacen
        ////
        public string Warehouse { get; set; }

        public decimal EarlyPaymentAmount { get; set; }

        ////
        // Campo no persistent para indicar si un producto tiene stock al llegar al limite 
        // para los Storyboards UP3048_F5_TU_MAS_BUSCADO y UP3048_F6_LO_MAS_PEDIDO
        ////
        public int IsClosedToLimit { get; set; }

        ////
        // Campo no persistent para indicar si el producto está solo en la lis de productos en oferta 
        ////
        public bool IsPromo { get; set; }

        ////
        // Obtiene o establece el identificador de la unidad medida del producto.
        ////
        public Guid UnitMeasureId { get; set; }

        ////
        //Propiedad no persitente, usada para obtener la unidad de negocio del producto
        ////
        public BusinessUnitDTO BusinessUnit { get; set; }

        ////
        //Propiedad no persitente, usada para obtener el fabricante del producto
        ////
        public ManufacturerDTO Manufacturer { get; set; }

        ////
        //Propiedad no persitente, usada para obtener el product
        ////
        public ProductDTO Product { get; set; }

        ////
        //Propiedad no persitente,
        ////
        public string BusinessUnitCode { get; set; }

        ////
        //Propiedad no persitente,
        ////
        public string BusinessUnitName { get; set; }
        ////
        //Propiedad no persitente,
        ////
        public string BranchOfficeCode { get; set; }

        ////
        //Propiedad no persitente,
        ////
        public string BranchOfficeName { get; set; }

        ////
        //Nombre de las imagenes del producto
        ////
        public string UrlImages { get; set; }

        ////
        //Keywords
        ////
        public string Keyword { get; set; }
    }
}
