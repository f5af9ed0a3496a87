using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // An AdLoader client interface.
    public interface IAdLoaderClient
    {
        ///<summary>
        /// An event fired when Google ad calls fail to load an ad.
        ///</summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        ///<summary>
        /// An event fired when Google ad calls receive custom native template ad.
        ///</summary>
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        /// <summary>
        /// Loads an ad.
        /// </summary>
        void LoadAd(AdRequest request);
    }
}
