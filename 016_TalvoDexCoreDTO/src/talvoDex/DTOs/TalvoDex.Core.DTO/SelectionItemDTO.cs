namespace TalvoDex.Core.DTO
{

    /// <summary>
    /// Selection Item DTO
    /// </summary>
    public class SelectionItemDTO
    {
        #region Properties

        /// <summary>
        /// Identifier
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Reference code
        /// </summary>
        public Guid ReferenceCode { get; set; }


        /// <summary>
        /// Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Extra 1
        /// </summary>
        public string Extra1 { get; set; }

        /// <summary>
        /// Extra 2
        /// </summary>
        public string Extra2 { get; set; }

        #endregion

    }

}
