using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Sets the gender for the <see cref="GoogleMobileAds.Api.AdRequest"/>.
    /// </summary>
    public enum Gender
    {
        /// Gender is unknown.
        Unknown,

        /// Gender is male.
        Male,

        /// Gender is female.
        Female
    }
}
