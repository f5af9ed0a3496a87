namespace GoogleMobileAds.Common
{
    // A MobileAds client interface.
    public interface IMobileAdsClient
    {
        /// <summary>
        /// Initializes the Google Mobile Ads SDK.
        /// </summary>
        void Initialize(string appId);

        ///<summary>
        /// Sets the app's volume. Muted apps should mute
        /// SDK video volume.
        ///</summary>
        void SetApplicationVolume(float volume);

        ///<summary>
        /// Sets the app's muted state. Muted apps should mute
        /// SDK video volume.
        ///</summary>
        void SetApplicationMuted(bool muted);
    }
}
