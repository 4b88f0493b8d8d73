namespace GoogleMobileAds.Common
{
    /// <summary>
    /// The client interface used for accessing google_mobile_ads_unity methods on the client side.
    /// </summary>
    public interface IMobileAdsClient
    {
        /// <summary>
        /// Initializes the Google sdk with the application id.
        /// </summary>
        void Initialize(string appId);

        /// <summary>
        /// Set the application volume to the specified value.
        /// </summary>
        /// <param name="volume">The volume to to set.</param>
        void SetApplicationVolume(float volume);

        /// <summary>
        /// Sets the application muted.
        /// </summary>
        /// <param name="muted">If set to <c>true</c> muted.</param>
        void SetApplicationMuted(bool muted);
    }
}
