namespace TalvoDex.Core.DTO
{
    public class SignUpB2CResponseDTO : ResponseBaseDTO
    {
        /// <summary>
        /// Id of foreign user created
        /// </summary>
        public Guid UserId { get; set; }

        /// <summary>
        /// Id of foreign Customer created
        /// </summary>
        public Guid CustomerId { get; set; }
    }
}
