using System;
using UnityEngine;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
  #region API

  // Android and iOS implement this interface to provide their specific
  // implementation for Native ads.
  public interface IAdLoaderClient
  {
    event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

    event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

    /// <summary>
    /// Results arrive through the two events above rather than as a return value.
    /// </summary>
    void LoadAd(AdRequest request);
  }

  #endregion
}
