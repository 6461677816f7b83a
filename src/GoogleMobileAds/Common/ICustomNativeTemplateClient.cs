using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Common
{
  #region API

  // Android and iOS implement this interface to provide their specific
  // implementation for custom native template ads.
  public interface ICustomNativeTemplateClient
  {
    // Returns the template id for a custom native template ad.
    string GetTemplateId();

    // Returns an image from a custom native template ad as a byte array
    // identified by the given key.
    byte[] GetImageByteArray(string key);

    // Returns the list of asset names associated with a custom native ad.
    List<string> GetAvailableAssetNames();

    // Returns the string identified by the given key.
    string GetText(string key);

    // Performs a click associated with a custom native ad.
    void PerformClick(string assetName);

    // Records an impression associated with a custom native ad.
    void RecordImpression();
  }

  #endregion
}
