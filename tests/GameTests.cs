/*
 * Drives the game scene through the base class's typed commands and checks what it shows and
 * prints: sprite names, timer text, image alpha, object names and parents, and logged sound lines.
 * Each test reaches the game with ToGame, mostly places the egg with PlaceItem(1), and then
 * alternates clicks with waits that let the timed parts advance. PlayerPrefs lives in a static
 * dictionary, so strings or ints stored before ToGame decide which choices and items start locked.
 */
using System;
using System.Linq;
using GlobalStats;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class GameTests : GameTest
{
    static string Timer => Get<Text>("Timer").text;
    static string DoorSprite => Get<Image>("Door").sprite.name;
    static string[] Sprites(GameObject[] buttons) => buttons.Select(b => b.GetComponent<Image>().sprite.name).ToArray();

    [Fact]
    public void TheChosenMicrowaveIsSpawnedFirstAndHandedToThePopup()
    {
        // Stores choice 1 as 1, the value MenuTests expects after an unlock, so ToGame(1) can
        // enter the game with it.
        PlayerPrefs.SetInt("Choice1", 1);
        ToGame(1);
        // The chosen microwave must be the canvas's first child. The timer starts at 00:05 because
        // the base constructor sets power w200, the power whose button reads 5 Sec.
        var microwave = Children("Canvas")[0];
        Assert.Equal("Microwave1(Clone)", microwave.name);
        Assert.Same(microwave.GetComponent<MicrowaveHandler>(), popupHandler.Instance.mWave);
        Assert.Equal("00:05", Timer);
    }

    [Fact]
    public void TheItemPanelShowsAButtonPerItemWithSavedLocksAndASecondTapClearsIt()
    {
        // A stored "True" gives an item's button a LockPointer and "False" gives none. Buttons
        // follow item order, egg then cup.
        PlayerPrefs.SetString("lockStatusKey_item_0", "True");
        PlayerPrefs.SetString("lockStatusKey_item_1", "False");
        ToGame();
        Run("click Items", "wait 0.3");
        var buttons = Children("List");
        Assert.Equal(new[] { "egg_icon", "cup_icon" }, Sprites(buttons));
        Assert.NotNull(buttons[0].GetComponentInChildren<LockPointer>());
        Assert.Null(buttons[1].GetComponentInChildren<LockPointer>());
        // Tapping Items again while its panel is open closes it, and after the wait the List is
        // empty.
        Run("click Items", "wait 0.3");
        Assert.Empty(Children("List"));
    }

    [Fact]
    public void ThePowerPanelHighlightsTheCurrentPowerAndChoosingOneSetsTheTimer()
    {
        ToGame();
        Run("click Power", "wait 0.3");
        var buttons = Children("List");
        Assert.Equal(new[] { "5 Sec", "10 Sec", "15 Sec" }, buttons.Select(b => b.GetComponentInChildren<Text>().text));
        Assert.Equal(new[] { "power_selected", "power", "power" }, Sprites(buttons));
        // The number after a clone's name picks among same-named objects counting from 1, so 3 is
        // the 15 Sec button. The new highlight shows at once, but the panel empties only after the
        // wait.
        Run("click PowerButton(Clone) 3");
        Assert.Equal(new[] { "power", "power", "power_selected" }, Sprites(buttons));
        Assert.Equal("00:15", Timer);
        Assert.Equal(PowerValuer.w1000, GlobalObserver.ActualPowerMicroWave);
        Run("wait 0.3");
        Assert.Empty(Children("List"));
    }

    [Fact]
    public void AnItemGoesInAndALockedOneIsUnlockedByAFinishedAd()
    {
        ToGame();
        // Item 1 is the egg, which must end up parented under Inside with the closed Door still
        // present.
        PlaceItem(1);
        Assert.Equal("Inside", Get<Transform>("Egg(Clone)").parent.gameObject.name);
        Assert.NotNull(GameObject.Find("Door"));
        // With no string stored for item 1, the cup's button opens the unlock dialog.
        // MakeReady(Finished) makes the ad end as watched, so Yes removes the LockPointer and
        // stores "False".
        Run("click Items", "wait 0.3", "click ItemButton(Clone) 2");
        Assert.NotNull(GameObject.Find("Dialog"));
        Advertisement.MakeReady(ShowResult.Finished);
        Run("click Yes");
        Assert.Null(Children("List")[1].GetComponentInChildren<LockPointer>());
        Assert.Equal("False", PlayerPrefs.GetString("lockStatusKey_item_1"));
        // Placing the cup removes the egg, so the microwave holds one item at a time.
        Run("click ItemButton(Clone) 2", "wait 0.3");
        Assert.NotNull(GameObject.Find("Cup(Clone)"));
        Assert.Null(GameObject.Find("Egg(Clone)"));
    }

    [Fact]
    public void TheDoorTogglesButNotWhileRunning()
    {
        ToGame();
        Run("click DoorButton");
        Assert.Null(GameObject.Find("Door"));
        Assert.NotNull(GameObject.Find("DoorOpen"));
        Assert.Equal("door_button_on", Get<Image>("DoorButton").sprite.name);
        Assert.True(Printed("[Sound] play Open0"));
        Run("wait 0.3", "click DoorButton", "wait 0.3");
        Assert.NotNull(GameObject.Find("Door"));
        PlaceItem(1);
        // With a run started, the door tap is ignored and the closed Door stays.
        Run("click Start", "click DoorButton");
        Assert.NotNull(GameObject.Find("Door"));
    }

    [Fact]
    public void AFullRunCountsDownFadesTheStagesAndTheBurstBreaksTheDoor()
    {
        ToGame();
        PlaceItem(1);
        // The stage objects are captured before Start, since the run changes which of them are
        // active.
        var stages = Get<spawnObject>("Egg(Clone)").listObjectInMWave.Select(s => s.destroyObject).ToArray();
        Run("click Start");
        Assert.True(Printed("[Sound] play snd1 (loop)"));
        Run("wait 2.5");
        // At 2.5 s of a 5 s run the timer reads 00:03, so the remaining 2.5 s is rounded up.
        Assert.Equal("00:03", Timer);
        Assert.InRange(stages[0].GetComponent<Image>().color.a, 0.6f, 0.9f);
        Assert.InRange(stages[1].GetComponent<Image>().color.a, 0.1f, 0.4f);
        // 5.2 s in all passes the 5 s end. Vector2 has no Equals override, so the velocity check
        // compares x and y exactly.
        Run("wait 2.7");
        Assert.Equal("00:00", Timer);
        Assert.Equal(new[] { false, false, true }, stages.Select(s => s.activeSelf));
        Assert.Equal(new Vector2(-5, 8), stages[2].GetComponentsInChildren<Rigidbody2D>()[0].velocity);
        Assert.Equal("door_broken0", DoorSprite);
        Assert.True(Printed("[Sound] stop snd1"));
        Assert.True(Printed("[Sound] play snd2"));
    }

    [Fact]
    public void PauseKeepsTheTimeAndTheFade()
    {
        ToGame();
        PlaceItem(1);
        var cracked = Get<Image>("cracked");
        // The second Start pauses at 2.5 s. After 3 idle seconds the timer and the alpha must be
        // unchanged. Resuming for 1.2 s leaves 1.3 s, which is shown rounded up as 00:02.
        Run("click Start", "wait 2.5", "click Start");
        float alpha = cracked.color.a;
        Run("wait 3");
        Assert.Equal("00:03", Timer);
        Assert.Equal(alpha, cracked.color.a);
        Run("click Start", "wait 1.2");
        Assert.Equal("00:02", Timer);
    }

    [Fact]
    public void ClearEmptiesTheMicrowaveButNotWhileRunning()
    {
        ToGame();
        PlaceItem(1);
        // Clear straight after Start is ignored. Once the 5 s run is over, Clear removes the egg
        // and restores the door0 sprite and the 00:05 timer.
        Run("click Start", "click Clear");
        Assert.NotNull(GameObject.Find("Egg(Clone)"));
        Run("wait 5.5", "click Clear");
        Assert.Null(GameObject.Find("Egg(Clone)"));
        Assert.Equal("door0", DoorSprite);
        Assert.Equal("00:05", Timer);
    }

    [Fact]
    public void StartIsRefusedWhenEmptyWithTheDoorOpenAndAfterABurst()
    {
        ToGame();
        // Start is tried with the microwave empty and again with the door open, and neither may
        // play on0. Only the start with the door closed plays it, and a Start after the burst must
        // not play it a second time.
        Run("click Start");
        PlaceItem(1);
        Run("click DoorButton", "click Start", "wait 0.3", "click DoorButton");
        Assert.False(Printed("[Sound] play on0"));
        Run("click Start", "wait 5.5", "click Start");
        Assert.Equal(1, Engine.Log.Count(l => l == "[Sound] play on0"));
    }

    [Fact]
    public void PowerIsNotChangedWhileRunningAndNotShownAfterABurst()
    {
        ToGame();
        PlaceItem(1);
        Run("click Start");
        // Calls the power handler directly, bypassing the panel. The call is ignored while running
        // and applied after the burst without the timer leaving 00:00.
        GameController.Instance.OnSetupWavePower(PowerValuer.w1000);
        Assert.Equal(PowerValuer.w200, GlobalObserver.ActualPowerMicroWave);
        Run("wait 5.5");
        GameController.Instance.OnSetupWavePower(PowerValuer.w1000);
        Assert.Equal(PowerValuer.w1000, GlobalObserver.ActualPowerMicroWave);
        Assert.Equal("00:00", Timer);
    }

    [Fact]
    public void ABurstWithoutIsDestroyedMWLeavesTheMicrowaveWhole()
    {
        ToGame();
        PlaceItem(1);
        var egg = Get<spawnObject>("Egg(Clone)");
        // With isDestroyedMW off on the egg's last stage, the burst keeps that stage active and
        // leaves door0, no snd2 and mwaveDestroyed false.
        egg.listObjectInMWave[2].isDestroyedMW = false;
        Run("click Start", "wait 5.5");
        Assert.True(egg.listObjectInMWave[2].destroyObject.activeSelf);
        Assert.Equal("door0", DoorSprite);
        Assert.False(Printed("[Sound] play snd2"));
        Assert.False(popupHandler.Instance.mWave.mwaveDestroyed);
    }

    [Fact]
    public void AnItemWithoutMassDestroyFadesToItsLastStageAndEndsTheRun()
    {
        PlayerPrefs.SetString("lockStatusKey_item_1", "False");
        ToGame();
        PlaceItem(2);
        var stages = Get<spawnObject>("Cup(Clone)").listObjectInMWave.Select(s => s.destroyObject.GetComponent<Image>()).ToArray();
        // The three Starts are start, pause and resume with no time between. Alphas are rounded to
        // three places so float noise cannot fail the 0, 0, 1 check. The run still sets
        // mwaveDestroyed while the door sprite stays door0.
        Run("click Start", "click Start", "click Start", "wait 5.5");
        Assert.Equal(new[] { 0.0, 0.0, 1.0 }, stages.Select(s => Math.Round(s.color.a, 3)));
        Assert.True(stages.All(s => s.gameObject.activeSelf));
        Assert.True(Printed("[Sound] play snd4"));
        Assert.Equal("door0", DoorSprite);
        Assert.True(popupHandler.Instance.mWave.mwaveDestroyed);
    }

    [Fact]
    public void ThePopupIgnoresTapsWhileItSlides()
    {
        ToGame();
        // Taps during the 0.3 s slide are ignored, so only the first Items tap counts. After the
        // wait, Power is taken, shows its three buttons and clears the Items selection.
        Run("click Items", "click Power", "click Items");
        Assert.False(Get<SelectedIconStatus>("Power").isSelected);
        Assert.True(Get<SelectedIconStatus>("Items").isSelected);
        Run("wait 0.3", "click Power", "wait 0.5");
        Assert.True(Get<SelectedIconStatus>("Power").isSelected);
        Assert.Equal(3, Children("List").Length);
        Assert.False(Get<SelectedIconStatus>("Items").isSelected);
    }
}
