using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GlobalStats;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs one microwave: a door, a start/pause button, a countdown timer, particles and sounds for
/// the single item it holds. Its Start subscribes to GameController events: InitBang places a new
/// item, SetupWavePower sets the cooking time, ClearBoard empties the oven and ObjectDestroy marks
/// it burst. While waveStarted is true, the door, power, clear and new-item actions are all
/// ignored. coroWave counts the time down once per second and moves the item through its stages.
/// Sound keys are built by adding NumericSnd or the item's numbers to a base name.
/// </summary>
public class MicrowaveHandler : MonoBehaviour
{
    /// <summary>
    /// The item's numbers pick its idle and burst sound keys, e.g. 3 gives "snd3".
    /// </summary>
    public int numericObjIdle => ActualObject.numericIdle;
    public int numericObjBang => ActualObject.numericBang;

    public RectTransform SpawnPoint;

    public Text floatTimeText;

    public Image doorImage;

    public Image doorOpennedImage;

    public spawnObject ActualObject;

    public Sprite doorStatical;

    public Sprite doorDestroyed;

    public Sprite doorOStatical;

    public Sprite doorODestroy;

    public int NumericSnd;
    /// <summary>
    /// Remaining seconds. It is kept across a pause, so pressing start again resumes from the same
    /// value.
    /// </summary>
    public int TimeFromSecond = 15;

    public Button WaveStartButton;

    public Button doorOpenButton;

    public RectTransform rectToSpawnObject;

    /// <summary>
    /// True while cooking. It blocks the door, power changes, clearing and new items.
    /// </summary>
    public bool waveStarted;
    /// <summary>
    /// Set by a burst. It blocks start until ClearBoard or InitBang resets it.
    /// </summary>
    public bool mwaveDestroyed;
    public bool isOpenDoor;

    public List<ParticleSystem> pSys = new List<ParticleSystem>();

    public Sprite BDoorSPStatical;
    public Sprite BDoorSPSelected;

    public Sprite DStartSPStatical;
    public Sprite DStartSPSelected;

    /// <summary>
    /// True after a clear until InitBang places a new item. It blocks start.
    /// </summary>
    public bool isEmtyWave;
    
    public void activeAndDeActiveDoor(bool needMirror = false)
    {
        // Toggles rather than sets, so each call flips the door. The sound, both door images and
        // the button sprite follow the new state. needMirror also makes the popup refresh its
        // items.
        isOpenDoor = !isOpenDoor;
        SoundController.Instance.Play((isOpenDoor ? "Open" : "Close") + NumericSnd, false);
        doorImage.gameObject.SetActive(!isOpenDoor);
        doorOpennedImage.gameObject.SetActive(isOpenDoor);
        setDoorSP(isOpenDoor);
        if (needMirror)
        {
            popupHandler.Instance.SetActiveItems();
        }
    }

    // Use this for initialization
    void Start()
    {
        TimeFromSecond = GlobalObserver.getTimeAtPower();
        // The timer shows as "00:" plus two digits, e.g. 5 shows "00:05".
        floatTimeText.text = "00:" + TimeFromSecond.ToString("00");
        doorOpenButton.onClick.AddListener(() =>
        {
            // Clicks are ignored while the popup is moving, before any sound is played.
            if(popupHandler.Instance.isMoved){return;}
            SoundController.Instance.Play("click", false);
            if (waveStarted)
            {
                return;
            }
            activeAndDeActiveDoor(true);
        });
        WaveStartButton.onClick.AddListener(() =>
        {
            SoundController.Instance.Play("click", false);
            // Start is refused while the door is open, with no item, after a clear, or after a
            // burst. Otherwise each press switches between running and paused.
            if (isOpenDoor||isEmtyWave || mwaveDestroyed || ActualObject == null)
            {
                return;
            }
            waveStarted = !waveStarted;

            if (waveStarted)
            {
                SoundController.Instance.Play("on" + NumericSnd, false);
                StatParticles(true);
                // A finished countdown restarts from the full time, while a paused one continues.
                if (TimeFromSecond < 1)
                {
                    TimeFromSecond = GlobalObserver.getTimeAtPower();
                }
                floatTimeText.text = "00:" + TimeFromSecond.ToString("00");
                StartCoroutine(coroWave());
                SoundController.Instance.Play("snd" + numericObjIdle, ActualObject.needLoop);
                SoundController.Instance.Play("burn" + NumericSnd, true);
                SoundController.Instance.Play("idle" + NumericSnd, true);
            }
            else
            {
                SoundController.Instance.Play("off" + NumericSnd, false);
                StatParticles(false);
                // Stopping the coroutine keeps TimeFromSecond as it was, so this press acts as a
                // pause.
                StopAllCoroutines();
                SoundController.Instance.Stop("snd" + numericObjIdle);
                SoundController.Instance.Stop("burn" + NumericSnd);
                SoundController.Instance.Stop("idle" + NumericSnd);
                if (ActualObject != null)
                {
                    ActualObject.setPause();
                }
            }
            setStartSP(waveStarted);
        });


        // needBang chooses whether the door shows the broken sprites. Every destroy stops the
        // countdown and sounds and plays the item's burst sound.
        GameController.Instance.ObjectDestroy += needBang =>
        {
            if (needBang)
            {
                doorImage.sprite = doorDestroyed;
                doorOpennedImage.sprite = doorODestroy;
            }
            mwaveDestroyed = true;
            StopAllCoroutines();
            waveStarted = false;
            if (ActualObject.needLoop)
            {
                SoundController.Instance.Stop("snd" + numericObjIdle);
            }
            SoundController.Instance.Stop("burn" + NumericSnd);
            SoundController.Instance.Stop("idle" + NumericSnd);
            SoundController.Instance.Play("snd" + numericObjBang, false);
            setStartSP(false);
        };

        // After a clear, start stays blocked through isEmtyWave until InitBang places a new item.
        GameController.Instance.ClearBoard += () =>
        {
            if (waveStarted)
            {
                return;
            }
            doorImage.sprite = doorStatical;
            doorOpennedImage.sprite = doorOStatical;
            mwaveDestroyed = false;
            if (ActualObject != null)
            {
                Destroy(ActualObject.gameObject);
            }
            TimeFromSecond = GlobalObserver.getTimeAtPower();
            floatTimeText.text = "00:" + TimeFromSecond.ToString("00");
            isEmtyWave = true;
            StatParticles(false);
            setStartSP(false);
        };

        GameController.Instance.SetupWavePower += valuer =>
        {
            if(waveStarted){return;}
            // The power is stored even when burst, but the timer is not refreshed until a reset.
            GlobalObserver.ActualPowerMicroWave = valuer;
            if (mwaveDestroyed)
            {
                return;
            }
            TimeFromSecond = GlobalObserver.getTimeAtPower();
            floatTimeText.text = "00:" + TimeFromSecond.ToString("00");
        };

        // Replaces any current item or burst state first, then spawns the prefab inside
        // rectToSpawnObject at SpawnPoint's local position and makes it ActualObject.
        GameController.Instance.InitBang += (actualityBangObject) =>
        {
            if(waveStarted){return;}
            if (mwaveDestroyed || ActualObject != null)
            {
                doorImage.sprite = doorStatical;
                doorOpennedImage.sprite = doorOStatical;
                mwaveDestroyed = false;
                if (ActualObject != null)
                {
                    Destroy(ActualObject.gameObject);
                }
                TimeFromSecond = GlobalObserver.getTimeAtPower();
                floatTimeText.text = "00:" + TimeFromSecond.ToString("00");
                isEmtyWave = true;
            }

            GameObject insObj = Instantiate(actualityBangObject, rectToSpawnObject);
            insObj.GetComponent<RectTransform>().localPosition = SpawnPoint.localPosition;
            ActualObject = insObj.GetComponent<spawnObject>();

            isEmtyWave = false;
            StatParticles(false);
            setStartSP(false);
        };
    }

    /// <summary>
    /// The door button sprite shows the selected state while the door is open.
    /// </summary>
    public void setDoorSP(bool isOpen)
    {
        doorOpenButton.GetComponent<Image>().sprite = isOpen ? BDoorSPSelected : BDoorSPStatical;
    }

    public void setStartSP(bool isStart)
    {
        WaveStartButton.GetComponent<Image>().sprite = isStart ? DStartSPSelected : DStartSPStatical;
    }

    private void StatParticles(bool isStart)
    {
        // Empty slots in pSys are skipped, so unassigned entries do not throw.
        foreach (ParticleSystem particleSystem in pSys.Where(t => t!=null))
        {
            if (isStart)
            {
                particleSystem.Play();
            }
            else
            {
                particleSystem.Stop();
            }
        }
    }

    /// <summary>
    /// Waits one frame, then ticks every second until the time runs out or the item bursts.
    /// NextStep receives the elapsed seconds, e.g. at 10 s power with 7 left it receives 3.
    /// </summary>
    IEnumerator coroWave()
    {
        yield return new WaitForEndOfFrame();
        while (TimeFromSecond > 0 && !mwaveDestroyed)
        {
            yield return new WaitForSeconds(1.0f);
            TimeFromSecond--;
            if (ActualObject != null)
            {
                ActualObject.NextStep(GlobalObserver.getTimeAtPower() - TimeFromSecond);
            }
            floatTimeText.text = "00:" + TimeFromSecond.ToString("00");
        }
        if (ActualObject.needLoop)
        {
            SoundController.Instance.Stop("snd" + numericObjIdle);
        }

        SoundController.Instance.Stop("burn" + NumericSnd);
        SoundController.Instance.Stop("idle" + NumericSnd);
        // Cleanup runs on both a normal finish and a burst exit; a pause skips it because the
        // coroutine is stopped.
        waveStarted = false;
        StatParticles(false);
        setStartSP(false);
        if (ActualObject != null)
        {
            ActualObject.setPause();
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
}
