using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    /// Represents the banner ad's position on the screen.
    public enum AdPosition : int
    {
        /// Banner positioned at the top of the screen
        Top,

        /// Banner positioned at the bottom of the screen
        Bottom,

        /// Banner positioned at the top left of the screen
        TopLeft,

        /// Banner positioned at the top right of the screen
        TopRight,

        /// Banner positioned at the bottom left of the screen
        BottomLeft,

        /// Banner positioned at the bottom right of the screen
        BottomRight,

        /// Banner positioned in the center of the screen
        Center
    }
}
