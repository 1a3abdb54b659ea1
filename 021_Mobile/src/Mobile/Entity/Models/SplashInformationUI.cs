/*
 * Splash screen background path, plus the footer mask's colour string and opacity.
 */
namespace TalvoDex.Mobile.Entity
{
    public class SplashInformationUI
    {
        public string BackgroundSourcePath { get; set; }
        public string FooterMaskColor { get; set; }
        public double FooterMaskOpacity { get; set; }
    }
}
