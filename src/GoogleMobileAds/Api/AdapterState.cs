/*
 * Declares AdapterState, a mediation adapter's readiness, with NotReady as the zero default.
 */
namespace GoogleMobileAds.Api
{
    public enum AdapterState
    {
        /// <summary>
        /// The mediation adapter is not ready to accept requests for ads.
        /// </summary>
        NotReady = 0,

        /// <summary>
        /// The mediation adapter is initialized and is ready to service ad
        /// requests.
        /// </summary>
        Ready,
    }
}
