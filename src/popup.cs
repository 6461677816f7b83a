/*
 * Singleton confirmation dialog for unlocking through a rewarded ad. Init and InitInGame show
 * StatObj and rebind both buttons. do_ hides the dialog and asks ShowUnityAd for an ad, by stored
 * object name or for the given calls entry; close_ just hides it.
 */
using UnityEngine;
using UnityEngine.UI;

public class popup : MonoBehaviour
{
    public ColorPopUp PopUpColor;
    public Button do_, close_;
    public Text DescriptionText;
    public GameObject bg_;
    public static popup inst;

    public string tempName;

    public GameObject StatObj;

    void Awake()
    {
        inst = this;
    }

    void Start()
    {
    }

    public void Init(string name)
    {
        SoundController.Instance.Play("pop1");
        tempName = name;
        StatObj.SetActive(true);
        // Clearing both buttons first keeps handlers from an earlier opening, possibly for another
        // item, from firing along with the new ones.
        do_.onClick.RemoveAllListeners();
        close_.onClick.RemoveAllListeners();
        do_.onClick.AddListener(() =>
        {
            SoundController.Instance.Play("click");
            StatObj.SetActive(false);

            ShowUnityAd.inst.ShowAd(tempName);
        });
        close_.onClick.AddListener(() =>
        {
            SoundController.Instance.Play("pop2");
            StatObj.SetActive(false);
        });
    }

    public void InitInGame(Calls.calls call)
    {
        SoundController.Instance.Play("pop1");
        StatObj.SetActive(true);
        do_.onClick.RemoveAllListeners();
        close_.onClick.RemoveAllListeners();
        do_.onClick.AddListener(() =>
        {
            SoundController.Instance.Play("click");
            StatObj.SetActive(false);
            // The entry captured at this opening is the one unlocked if the ad finishes.
            ShowUnityAd.inst.ShowAdInGame(call);
        });
        close_.onClick.AddListener(() =>
        {
            SoundController.Instance.Play("pop2");
            StatObj.SetActive(false);
        });
    }

    void Update()
    {
    }
}
