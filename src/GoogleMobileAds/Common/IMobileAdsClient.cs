using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // This interface provides control over Google Mobile Ads
    public interface IMobileAdsClient
    {
        //Initializes the Google mobile ads app id.
        void Initialize(string appId);

        // Sets the volume of all Ad resources (video, page audio). Should be between
        // 0.0 and 1.0. This will affect the performance of your app with video ads.
        void SetApplicationVolume(float volume);

        // Sets the application is muted. This will affect the performance of your app with video ads.
        void SetApplicationMuted(bool muted);

        // Whether the application should automatically select a deferred ad that can be displayed
        // while the app is in the background. Defaults to true.
        void SetiOSAppPauseOnBackground(bool pause);
    }
}
