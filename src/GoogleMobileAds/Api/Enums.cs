/*
 * Declares ad enums for banner screen position, user gender and native ad type, each starting at
 * zero.
 */
namespace GoogleMobileAds.Api
{
    // Defines the position for a banner ad.
    public enum AdPosition
    {
        Top = 0,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        Center
    }

    // Defines the gender of the user.
    public enum Gender
    {
        Unknown = 0,
        Male,
        Female
    }

        /// <summary>
        /// CustomTemplate is the only native ad type defined.
        /// </summary>
        public enum NativeAdType
        {
            CustomTemplate = 0,
        }
}
