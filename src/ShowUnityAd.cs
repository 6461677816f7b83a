/*
 * Persistent singleton that initializes Unity Ads and shows rewarded ads on ZoneID to unlock
 * content. ShowAd remembers a GameObject name; when the ad finishes it writes 1 to PlayerPrefs
 * under that name and refreshes that object's Selector. ShowAdInGame instead unlocks the calls
 * entry it is given. Both pause game time while the ad plays and show a localized toast when no ad
 * is ready or playback fails.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;
using Calls;

public class ShowUnityAd : MonoBehaviour
{
    public bool UnityTestMode;
    public string description = "Параметры для UnityAdS";
    public string ZoneID = "rewardedVideo";
    public string UnityKey = "Введити UnityID";
    private string tempUnlockObject;

    public static ShowUnityAd inst;
    public static bool isInternetConnected = false;

    void Awake()
    {
        // The first instance survives scene loads and initializes Ads once; any later copy
        // destroys itself.
        if (inst == null)
        {
            inst = this;
            DontDestroyOnLoad(gameObject);
            Advertisement.Initialize(UnityKey, UnityTestMode);
        }
        else
            Destroy(gameObject);
    }

    public void ShowAd(string tempObject)
    {
        tempUnlockObject = tempObject;
        // The field itself is overwritten, so after an empty value it stays null for all later
        // calls.
        if (ZoneID == string.Empty)
            ZoneID = null;

        ShowOptions options = new ShowOptions();
        options.resultCallback = AdCallbackhandler;

        if (Advertisement.IsReady(ZoneID))
        {
            Advertisement.Show(ZoneID, options);
            StartCoroutine(WaitForAd());
        }
        else
            NativeFeatues.inst.ShowLongToast(Localization.inst.GetString("ErrAds"));
    }

    public void ShowAdInGame(Calls.calls call)
    {
        if (ZoneID == string.Empty)
            ZoneID = null;

        ShowOptions options = new ShowOptions();

        options.resultCallback = result =>
        {
            switch (result)
            {
                case ShowResult.Failed:
                    NativeFeatues.inst.ShowLongToast(Localization.inst.GetString("ErrAds"));
                    break;
                case ShowResult.Skipped:
                    break;
                case ShowResult.Finished:
                    call.Unlocker();
                    break;
                default:
                    // Any result outside the three known values throws instead of being ignored.
                    throw new System.ArgumentOutOfRangeException(nameof(result), result, null);
            }
        };

        if (Advertisement.IsReady(ZoneID))
        {
            Advertisement.Show(ZoneID, options);
            StartCoroutine(WaitForAd());
        }
        else
            NativeFeatues.inst.ShowLongToast(Localization.inst.GetString("ErrAds"));
    }

    void AdCallbackhandler(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                ADSSetParams();
                break;
            case ShowResult.Skipped:
                Debug.Log("Ad skipped. Son, I am dissapointed in you");
                break;
            case ShowResult.Failed:
                NativeFeatues.inst.ShowLongToast(Localization.inst.GetString("ErrAds"));
                break;
        }
    }

    void ADSSetParams()
    {
        // Writing 1 matches Selector's rule that 0 means locked, so the following Unlocker reads
        // the tile as open.
        PlayerPrefs.SetInt(tempUnlockObject, 1);
        // GameObject.Find only returns active objects, so a tile with that name must be active in
        // the loaded scene and carry a Selector.
        GameObject.Find(tempUnlockObject).GetComponent<Selector>().Unlocker();
    }

    private IEnumerator WaitForAd()
    {
        // Saves the current scale, freezes time and waits one frame so isShowing can turn true. It
        // then polls until the ad closes and restores the saved scale.
        float currentTimeScale = Time.timeScale;
        Time.timeScale = 0f;

        yield return null;

        while (Advertisement.isShowing)
            yield return null;

        Time.timeScale = currentTimeScale;
    }
}
