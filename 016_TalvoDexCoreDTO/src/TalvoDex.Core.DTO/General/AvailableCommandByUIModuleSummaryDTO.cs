/*
 * Flat set of strings plus one integer describing a command in a UI module. No member is
 * validated, defaulted or derived, so every text field starts as null.
 */
namespace TalvoDex.Core.DTO
{
    public class AvailableCommandByUIModuleSummaryDTO
    {
        #region Public properties
        public string Module { get; set; }
        /// <summary>
        /// Secuence is the sole integer field and is zero when not set.
        /// </summary>
        public int Secuence { get; set; }
        public string TextMessage { get; set; }
        public string PromptTitle { get; set; }
        public string PromptMessage { get; set; }
        public string ActionCommand { get; set; }
        public string TextColor { get; set; }
        public string FontType { get; set; }
        public string BackgroundColor { get; set; }
        public string FullImagePath { get; set; }
        public string Icon { get; set; }
        public string Css { get; set; }
        public string ProcessCommand { get; set; }
        #endregion Public properties
    }
}
