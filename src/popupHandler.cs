/*
 * Two toggle buttons, items and powers, control one popup panel that slides between a hidden
 * anchor and an active anchor using DOTween. Opening a category asks ObjectsSaver to generate
 * entries of the matching CallsType into rectToInit, and hiding clears them once the slide-out
 * ends. Switching from one category to the other runs in nested OnComplete callbacks: slide out,
 * rebuild layout and content off-screen, then slide back in. isMoved works as a lock. It is set
 * before each tween and cleared in the last completion callback, so presses made during an
 * animation are ignored. Opening is refused while the microwave wave is running and is neither
 * destroyed nor empty.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public enum ColorPopUp
{
    black,
    white,
}
public class popupHandler : MonoBehaviour
{

    public SelectedIconStatus itemSS;
    public SelectedIconStatus powerSS;

    /// <summary>
    /// Static handle, assigned in Awake; it refers to whichever instance awoke last.
    /// </summary>
    public static popupHandler Instance;
    public RectTransform hidenPoint;
    public RectTransform activePoint;
    /// <summary>
    /// True from the start of a slide until its final OnComplete; both toggles return early while
    /// it is set.
    /// </summary>
    public bool isMoved;
    public bool isOpenned;
    public RectTransform moverPopup;
    /// <summary>
    /// Container that GenerateCalls fills; for items its y is moved to -1500 afterwards, keeping x.
    /// </summary>
    public RectTransform rectToInit;
    public VerticalLayoutGroup vlg;
    public MicrowaveHandler mWave;
    void Awake()
    {
        Instance = this;
    }
    /// <summary>
    /// Generated entries are cleared whenever the component is disabled, not only when the panel
    /// slides out.
    /// </summary>
    void OnDisable()
    {
        ObjectsSaver.Instance.Clear();
    }


    void Start()
    {
        // Starting at the hidden anchor means the first press of either button takes the opening
        // path.
        moverPopup.localPosition = hidenPoint.localPosition;

        // The click sound plays before the wave check, so a refused press still clicks; needMirror
        // true closes the door before toggling.
        itemSS.thisButton.onClick.AddListener(()=> 
        {
            
            SoundController.Instance.Play("click");
            if (mWave.waveStarted)
                return;
            SetActiveItems(true);
        });



        powerSS.thisButton.onClick.AddListener(()=> 
        {
            // Here the lock is checked before the sound, so a press during an animation is silent.
            if (isMoved)
                return;

            SoundController.Instance.Play("click");
            if (mWave.waveStarted)
                return;
            // Powers already showing: a second press closes. Both selections are cleared before
            // the tween, so the state reads closed during the slide.
            if (powerSS.isSelected)
            {
               
                isMoved = true;
                powerSS.SetSelect(false);
                itemSS.SetSelect(false);


                SoundController.Instance.Play("pop2");
                moverPopup.DOLocalMove(hidenPoint.localPosition, 0.2f).OnComplete(() =>
                {
                    // Entries are cleared only after the panel is fully out of view.
                    ObjectsSaver.Instance.Clear();
                    isMoved = false;
                });
            }
            else
            {
                if (mWave.waveStarted && !mWave.mwaveDestroyed && !mWave.isEmtyWave)
                    return;

                isMoved = true;
                // Items currently showing: the panel slides out, its content is swapped while
                // hidden, then it slides back in.
                if (itemSS.isSelected)
                {
                    mWave.activeAndDeActiveDoor(false);
                    SoundController.Instance.Play("pop2");
               
                    powerSS.SetSelect(true);
                    itemSS.SetSelect(false);
                    moverPopup.DOLocalMove(hidenPoint.localPosition, 0.2f).OnComplete(() =>
                    {
                      
                        vlg.padding.top = 0;
                        vlg.spacing = 15;
                   
                        SoundController.Instance.Play("pop1");
                        ObjectsSaver.Instance.GenerateCalls(CallsType.powers,rectToInit);
                        moverPopup.DOLocalMove(activePoint.localPosition, 0.2f).OnComplete(() =>
                        {
                            isMoved = false;
                        });
                    });
                }
                else
                {
                    // Opening powers from closed uses spacing 50, while switching from items uses
                    // 15.
                    vlg.padding.top = 0;
                    vlg.spacing = 50;
                 
                    SoundController.Instance.Play("pop1");
                    powerSS.SetSelect(true);
                    itemSS.SetSelect(false);
                    ObjectsSaver.Instance.GenerateCalls(CallsType.powers,rectToInit);
                    moverPopup.DOLocalMove(activePoint.localPosition, 0.2f).OnComplete(() =>
                    {
                        isMoved = false;
                    });
                }
            }
       
        });

      

    }

    /// <summary>
    /// Toggles the items panel; needMirror closes the door through mWave first, even when the wave
    /// check below then refuses to open.
    /// </summary>
    public void SetActiveItems(bool needMirror = false)
    {
        if (isMoved)
            return;

        if (needMirror)
            mWave.activeAndDeActiveDoor(false);


        if (itemSS.isSelected)
        {
            isMoved = true;
            powerSS.SetSelect(false);
            itemSS.SetSelect(false);

            SoundController.Instance.Play("pop2");
            moverPopup.DOLocalMove(hidenPoint.localPosition, 0.2f).OnComplete(() =>
            {
                ObjectsSaver.Instance.Clear();
                isMoved = false;
            });
        }
        else
        {
            // Same guard as for powers: no opening while the wave runs with the microwave neither
            // destroyed nor empty.
            if (mWave.waveStarted && !mWave.mwaveDestroyed && !mWave.isEmtyWave)
                return;

            isMoved = true;
            if (powerSS.isSelected)
            {
                SoundController.Instance.Play("pop2");

                powerSS.SetSelect(false);
                itemSS.SetSelect(true);
                moverPopup.DOLocalMove(hidenPoint.localPosition, 0.2f).OnComplete(() =>
                {
                  
                    vlg.padding.top = 30;
                    vlg.spacing = 15;

                    SoundController.Instance.Play("pop1");
                    ObjectsSaver.Instance.GenerateCalls(CallsType.items,rectToInit);
                    // Runs after GenerateCalls, so the container sits at y -1500 once the item
                    // entries exist.
                    rectToInit.localPosition = new Vector3(rectToInit.localPosition.x, -1500);
                    moverPopup.DOLocalMove(activePoint.localPosition, 0.2f).OnComplete(() =>
                    {
                        isMoved = false;
                    });
                });
            }
            else
            {
                vlg.padding.top = 30;
               
                vlg.spacing = 15;
                SoundController.Instance.Play("pop1");
                powerSS.SetSelect(false);
                itemSS.SetSelect(true);
                ObjectsSaver.Instance.GenerateCalls(CallsType.items,rectToInit);
                rectToInit.localPosition = new Vector3(rectToInit.localPosition.x, -1500);
                moverPopup.DOLocalMove(activePoint.localPosition, 0.2f).OnComplete(() =>
                {
                    isMoved = false;
                });
            }
        }
    }


    /// <summary>
    /// Forced close: unlike the toggles, it checks neither isMoved, the current selection nor the
    /// wave, and plays no sound.
    /// </summary>
    public void hideAllPP()
    {
        isMoved = true;
        powerSS.SetSelect(false);
        itemSS.SetSelect(false);

      
        moverPopup.DOLocalMove(hidenPoint.localPosition, 0.2f).OnComplete(() =>
        {

            ObjectsSaver.Instance.Clear();
            isMoved = false;
        });
    }

}
