namespace TalvoDex.Core.DTO
{
    /// <summary>
    /// Screen Message Configuration
    /// </summary>
    public class ScreenMessageFullInformationDTO
    {

        /// <summary>
        /// Indicates whether the message is for a logged user
        /// </summary>
        public bool UserLogged { get; set; }

        /// <summary>
        /// Aditional text
        /// </summary>
        public string? AdditionalText { get; set; }

        /// <summary>
        /// Resource URL
        /// </summary>
        public string ResourceUrl { get; set; }

        /// <summary>
        /// Greeting text color in HEX
        /// </summary>
        public string? GreetingsTextColor { get; set; }

        /// <summary>
        /// Additional text color in HEX
        /// </summary>
        public string? AdditionalTextColor { get; set; }

        /// <summary>
        /// Greeting message
        /// </summary>
        public string GreetingMessage { get; set; }

        /// <summary>
        /// Only display image
        /// </summary>
        public bool OnlyDisplayImage { get; set; }

        /// <summary>
        /// Footer Mask Color
        /// </summary>
        public string? FooterMaskColor { get; set; }

        /// <summary>
        /// Footer Mask Opacity
        /// </summary>
        public double FooterMaskOpacity { get; set; }

    }
}
