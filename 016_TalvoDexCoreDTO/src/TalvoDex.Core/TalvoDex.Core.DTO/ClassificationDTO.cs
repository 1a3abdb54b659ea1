/*
 * Classification record that can nest under a parent through FatherId and Father. It carries image
 * data as ImageContent plus a format string, and derives a display label from two visibility
 * flags.
 */
using System;
using TalvoDex.Core.Shared.Enums;

namespace TalvoDex.Core.DTO
{
    public class ClassificationDTO
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public Guid? FatherId { get; set; }
        public string ImageName { get; set; }
        public short Sort { get; set; }
        public bool IsDeleted { get; set; }
        public bool DisplayNameMobile { get; set; }
        public bool DisplayNameWeb { get; set; }
        public string AlternativeName { get; set; }
        public bool Customized { get; set; }
        public ClassificationDTO Father { get; set; }
        /// <summary>
        /// Recomputed on each read from the two flags. Both true gives "Portal Web, Aplicación
        /// Móvil", only web gives "Portal Web", only mobile gives "Aplicación Móvil", and both
        /// false falls through to "No mostrar".
        /// </summary>
        public string DisplayName
        {
            get
            {
                if (DisplayNameMobile && DisplayNameWeb) return "Portal Web, Aplicación Móvil";
                if (!DisplayNameMobile && DisplayNameWeb) return "Portal Web";
                if (DisplayNameMobile && !DisplayNameWeb) return "Aplicación Móvil";
                return "No mostrar";
            }
        }
        /// <summary>
        /// New instances start with "png" here, even when ImageContent is still null.
        /// </summary>
        public string ImageContentFormat { get; set; } = "png";
        public string ImageContent { get; set; }
        public ClassificationLevel Level { get; set; }
        public Guid? MainCategory { get; set; }
        public bool IsActive { get; set; }
        public bool HasContentCategory { get; set; }
    }
}
