/*
 * Platform contract for ad setup: initialize with an app id, then set the app's volume or mute
 * state.
 */
using UnityEngine;

namespace GoogleMobileAds.Common
{
  #region API

  public interface IMobileAdsClient
  {
    void Initialize(string appId);

    void SetApplicationVolume(float volume);

    void SetApplicationMuted(bool muted);
  }

  #endregion
}
