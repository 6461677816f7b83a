/*
 * Acts as the scene's event hub: components subscribe to its events through the static Instance,
 * and callers raise them through the matching On methods. Awake sets Instance and wires the clear
 * button. Start spawns the microwave prefab picked by GlobalObserver.numeric_value and hands its
 * MicrowaveHandler to the popup. Because Awake runs before any Start, subscribers can reach
 * Instance in their own Start.
 */
using System;
using GlobalStats;
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
    public static GameController Instance;
    public Button ClearButton;

    public void OnInitBang(GameObject actualityBangObject)
    {
        // Each On method copies the event to a local first, so a handler removed between the null
        // check and the call cannot cause a null invocation.
        InstantiateBang initBang = InitBang;
        if (initBang != null) initBang(actualityBangObject);
    }

    public void OnInitWaveObj()
    {
        InstantiateObject initWaveObj = InitWaveObj;
        if (initWaveObj != null) initWaveObj();
    }

    public void OnGameStart()
    {
        StartGame gameStart = GameStart;
        if (gameStart != null) gameStart();
    }

    public void OnObjectDestroy(bool needBang)
    {
        DestroyEvent objectDestroy = ObjectDestroy;
        if (objectDestroy != null) objectDestroy(needBang);
    }

    public void OnSetupWavePower(PowerValuer val)
    {
        SetWavePower setupWavePower = SetupWavePower;
        if (setupWavePower != null) setupWavePower(val);
    }

    public void OnClearBoard()
    {
        Clear clearBoard = ClearBoard;
        if (clearBoard != null) clearBoard();
    }

    public void OnResetEvent()
    {
        Reset resetEvent = ResetEvent;
        if (resetEvent != null) resetEvent();
    }

    private void Awake()
    {
        Instance = this;
        ClearButton.onClick.AddListener(() =>
        {
            SoundController.Instance.Play("click", false);
            OnClearBoard();
        });
    }

    // Use this for initialization
    void Start()
    {
        // numeric_value must be a valid index into the microwaves list, or this throws.
        GameObject insWaves = Instantiate(ObjectsSaver.Instance.microwaves[GlobalObserver.numeric_value],
            transform as RectTransform);
        // UI children draw in sibling order, so the first sibling renders behind the other
        // controls under this transform.
        insWaves.transform.SetAsFirstSibling();
        popupHandler.Instance.mWave = insWaves.GetComponent<MicrowaveHandler>();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public event InstantiateBang InitBang;

    public event InstantiateObject InitWaveObj;

    public event StartGame GameStart;

    public event DestroyEvent ObjectDestroy;

    public event SetWavePower SetupWavePower;

    public event Clear ClearBoard;

    public event Reset ResetEvent;


    public delegate void InstantiateBang(GameObject actualityBangObject);
    public delegate void InstantiateObject();

    public delegate void StartGame();
    public delegate void DestroyEvent(bool needbang);
    public delegate void SetWavePower(PowerValuer valuer);
    public delegate void Clear();
    public delegate void Reset();
}
