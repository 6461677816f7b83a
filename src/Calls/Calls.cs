/*
 * Binds a UI Button to a serializable entry that either selects a wave power or spawns an item,
 * with a lock flag kept in PlayerPrefs. The base class builds a PlayerPrefs key from two strings
 * and stores the lock as a "True"/"False" string, falling back to isLockStarted when the key is
 * absent. PowerCalls.Initialize sets up the sprites, label and selection mark, and adds a click
 * handler that applies the power and moves the selection mark across
 * ObjectsSaver.Instance.PowerCallses. ItemsCalls.Initialize finds the lock overlay and shows it
 * while locked. A locked click opens the unlock popup; an unlocked one spawns the object.
 * lockObject is assigned only in ItemsCalls.Initialize, so Unlocker relies on that call having
 * run.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

namespace Calls
{
    [Serializable]
    public class calls
    {
        [Header("Спрайты для кнопки")] 
        public Sprite OnSpriteStatical;
        public Sprite OnSpriteSelected;
        [HideInInspector] 
        public Image spriteImage;
        [HideInInspector] 
        public Button onButtonClicked;

        [Header("ключи для форматированя основного ключа блокировки")] 
        public string KeyLockName;
        [Header("ключи для форматированя основного ключа блокировки")] 
        public string keyLockIntName;
        [Header("Изночально закрыто или нет")] 
        public bool isLockStarted;
        [HideInInspector] 
        public GameObject lockObject;

        /// <summary>
        /// For KeyLockName "Bag" and keyLockIntName "2" this gives "lockStatusKey_Bag_2"; two
        /// entries with the same pair share one lock state.
        /// </summary>
        public string formatedLockKey => "lockStatusKey_" + KeyLockName + "_" + keyLockIntName;

        public bool isLock
        {
            // Boolean.Parse reads back the ToString form ("True"/"False") case-insensitively, and
            // a stored string that is not a boolean throws FormatException.
            get { return Boolean.Parse(PlayerPrefs.GetString(formatedLockKey, isLockStarted.ToString())); }
            set { PlayerPrefs.SetString(formatedLockKey, value.ToString()); }
        }

        /// <summary>
        /// Persists the unlock first, then hides the overlay that ItemsCalls.Initialize found.
        /// </summary>
        public void Unlocker()
        {
            isLock = false;
            lockObject.SetActive(false);
        }
    }

    [Serializable]
    public class PowerCalls : calls
    {
        public PowerValuer thisPowerType;
        public Text powerText;

        public void Initialize(Button actualityButton)
        {
            onButtonClicked = actualityButton;
            // Requires a child carrying TextPointer that also has a Text component, otherwise
            // GetComponent returns null and the next line fails.
            powerText = onButtonClicked.GetComponentInChildren<TextPointer>().GetComponent<Text>();
            powerText.text = GlobalStats.GlobalObserver.getPowerText(thisPowerType);
            onButtonClicked.GetComponent<Image>().sprite = OnSpriteStatical;
            // spriteState is a struct, so it is copied, edited and assigned back; editing it in
            // place would not reach the button.
            var spriteState = onButtonClicked.spriteState;
            spriteState.pressedSprite = OnSpriteSelected;
            onButtonClicked.spriteState = spriteState;
            var selectedIconStatus = onButtonClicked.GetComponent<SelectedIconStatus>();
            selectedIconStatus.staticSprite = OnSpriteStatical;
            selectedIconStatus.selectSprite = OnSpriteSelected;
            // The initial mark matches the power currently active in GlobalObserver.
            selectedIconStatus.SetSelect(thisPowerType == GlobalStats.GlobalObserver.ActualPowerMicroWave);
            onButtonClicked.onClick.AddListener(() =>
            {
                SoundController.Instance.Play("click");
                GameController.Instance.OnSetupWavePower(thisPowerType);
                popupHandler.Instance.hideAllPP();
                // Clears the mark on every entry whose power type differs; entries sharing this
                // type are left untouched, then this one is marked.
                foreach (var t in ObjectsSaver.Instance.PowerCallses.Where((t) => t.thisPowerType != thisPowerType))
                    t.onButtonClicked.GetComponent<SelectedIconStatus>().SetSelect(false);
                onButtonClicked.GetComponent<SelectedIconStatus>().SetSelect(true);
            });
        }
    }

    [Serializable]
    public class ItemsCalls : calls
    {
        public GameObject SpawnObject;
        public void Initialize(Button actualityButton)
        {
            onButtonClicked = actualityButton;
            lockObject = onButtonClicked.GetComponentInChildren<LockPointer>().gameObject;
            // The overlay is visible exactly while the stored state says locked.
            lockObject.SetActive(isLock);
            onButtonClicked.GetComponent<Image>().sprite = OnSpriteStatical;
            onButtonClicked.onClick.AddListener(() =>
            {
                SoundController.Instance.Play("click");
                // A locked click passes this entry to the popup, and a finished ad later calls
                // Unlocker on it.
                if (isLock)
                {
                    popup.inst.InitInGame(this);
                    return;
                }
                GameController.Instance.OnInitBang(SpawnObject);
                popupHandler.Instance.SetActiveItems(true);
            });
        }
    }
}
