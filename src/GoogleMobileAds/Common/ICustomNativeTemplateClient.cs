using System.Collections.Generic;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // A custom native template ad client interface.
    public interface ICustomNativeTemplateClient
    {
        ///<summary>
        /// Returns the template string for the custom native ad.
        ///</summary>
        string GetTemplateId();

        /// <summary>
        /// Returns the image as a byte array using the given asset name key.
        /// Returns <code>null</code> if no image with the given key is
        /// found.
        /// </summary>
        byte[] GetImageByteArray(string key);

        ///<summary>
        /// Returns a list of asset names defined for the custom native ad.
        ///</summary>
        List<string> GetAvailableAssetNames();

        ///<summary>
        /// Returns the string value corresponding to the given asset name key.
        /// Returns <code>null</code> if the asset name is not found.
        ///</summary>
        string GetText(string key);

        /// <summary>
        /// Programmatically performs a click of the native custom ad with
        /// the given asset name key.
        /// </summary>
        void PerformClick(string assetName);

        ///<summary>
        /// Records an impression to native custom ad.
        ///</summary>
        void RecordImpression();
    }
}
