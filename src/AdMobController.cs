using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>
/// A persistent singleton that shows an AdMob interstitial on each scene change.
/// </summary>
public class AdMobController : MonoBehaviour
{
    public string InterstitialUnitId = "interstitial";
    public static AdMobController Instance;
    InterstitialAd interstitial;

    void Awake()
    {
        // The first instance survives scene loads and asks for the first ad. Later copies destroy
        // themselves.
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
            RequestInterstitial();
        }
        else
            Destroy(gameObject);
    }

    void RequestInterstitial()
    {
        interstitial = new InterstitialAd(InterstitialUnitId);
        interstitial.LoadAd(new AdRequest());
    }

    /// <summary>
    /// Shows the loaded ad, if any, and asks for the next one.
    /// </summary>
    public void SceneLoading()
    {
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
            RequestInterstitial();
        }
    }
}
