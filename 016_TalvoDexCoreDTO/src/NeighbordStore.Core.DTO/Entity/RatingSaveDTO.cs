using System;

namespace TalvoDex.Core.DTO.Entity
{
    /// <summary>
    /// Controla la puntuacion de los productos que realiza el cliente para lo cual
    /// tomara el id de la entidad que relaciona y se guarda aqui en la calificación con su tipo
    /// </summary>
    public class RatingSaveDTO
    {
        public Guid CustomerId { get; set; }
        public Guid? EntityId { get; set; }
        public string EntityReferenceCode { get; set; }
        public string EntityType { get; set; }
        public int Score { get; set; }
        public string Comment { get; set; }
        public string TransporterName { get; set; }
        public string TransporterPlate { get; set; }
    }
}
