/*
 * Drives the menu (scene 0) and the choice screen (scene 1) with typed commands and checks scene
 * loads, printed URLs, quitting, ad-based unlocking of choices and the interstitial printed on
 * scene changes. Ad outcomes are set with Advertisement.MakeReady. Where no call precedes Yes, a
 * failed-video toast is printed and the choice stays locked.
 */
using System.Linq;
using GlobalStats;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void PlayLoadsTheLevelChoiceAfterTheBangTween()
    {
        Run("wait 0.5");
        var bang = Get<Image>("Bang");
        Assert.Equal("bang2", bang.sprite.name);
        Run("click Play", "wait 0.1");
        // 0.1 s after Play the Bang scale is between 1 and 1.2 and scene 1 is not yet loaded. By
        // 0.3 s the scale is exactly 1.2 and the load has happened.
        Assert.InRange(bang.transform.localScale.x, 1.01f, 1.19f);
        Assert.False(Printed("[Scene] loaded 1"));
        Run("wait 0.2");
        Assert.Equal(1.2f, bang.transform.localScale.x);
        Assert.True(Printed("[Scene] loaded 1"));
        Assert.NotNull(GameObject.Find("Choice0"));
    }

    [Fact]
    public void MoreAndPrivacyOpenTheirUrlsAndTheBackKeyQuits()
    {
        Run("click More", "click Privacy");
        Assert.True(Printed("[URL] market://search?q=pub:ExampleStudio"));
        Assert.True(Printed("[URL] https://privacy.example/policy"));
        Run("key escape");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void TheOpenChoiceLoadsTheGameWithItsMicrowave()
    {
        Run("click Play", "wait 0.3", "click Choice0");
        Assert.Equal(0, GlobalObserver.numeric_value);
        Assert.True(Printed("[Scene] loaded 2"));
    }

    [Fact]
    public void ALockedChoiceOpensThePopupAndAFinishedAdUnlocksIt()
    {
        Run("click Play", "wait 0.3", "click Choice1");
        Assert.True(GameObject.Find("Dialog").activeSelf);
        Assert.Equal("Open new element for viewing ads?", Get<Text>("Label").text);
        Run("click Yes");
        // No MakeReady call precedes this Yes, so the failure toast is expected and Lock stays.
        Assert.Contains(Engine.Log, l => l.Contains("ShowToast(Failed to load the video. Check internet connection, True)"));
        Assert.NotNull(GameObject.Find("Lock"));

        // Close dismisses the dialog without an ad. After a finished ad the Lock goes, Choice1 is
        // stored as 1, and the next tap enters with numeric_value 1.
        Run("click Choice1", "click Close");
        Assert.Null(GameObject.Find("Dialog"));
        Advertisement.MakeReady(ShowResult.Finished);
        Run("click Choice1", "click Yes");
        Assert.Null(GameObject.Find("Lock"));
        Assert.Equal(1, PlayerPrefs.GetInt("Choice1"));
        Run("click Choice1");
        Assert.Equal(1, GlobalObserver.numeric_value);
    }

    [Fact]
    public void ASkippedAdLeavesTheChoiceLocked()
    {
        Advertisement.MakeReady(ShowResult.Skipped);
        Run("click Play", "wait 0.3", "click Choice1", "click Yes");
        Assert.NotNull(GameObject.Find("Lock"));
        Assert.Equal(0, PlayerPrefs.GetInt("Choice1"));
    }

    [Fact]
    public void TheStoredLockWinsOverTheInspectorValue()
    {
        // Storing 0 for Choice0 makes its first child active on the choice screen.
        PlayerPrefs.SetInt("Choice0", 0);
        Run("click Play", "wait 0.3");
        Assert.True(GameObject.Find("Choice0").transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("Choice1"));
    }

    [Fact]
    public void TheBackButtonAndKeyStopTheSoundsAndLoadTheirScene()
    {
        ToGame();
        Run("click Items", "click Back");
        Assert.True(Printed("[Sound] stop Open0"));
        // After Back, Open0's stop may be followed only by other stops and then click2. The log
        // must end with the interstitial and then the load of scene 1.
        Assert.Equal("[Sound] play click2", Engine.Log.SkipWhile(l => l != "[Sound] stop Open0").Skip(1).SkipWhile(l => l.StartsWith("[Sound] stop")).First());
        Assert.Equal("[Scene] loaded 1", Engine.Log.Last());
        Assert.Equal("[AdMob] interstitial shown", Engine.Log[Engine.Log.Count - 2]);
        // In scene 1 the back key loads scene 0 rather than quitting.
        Run("key escape");
        Assert.Equal("[Scene] loaded 0", Engine.Log.Last());
        Assert.False(Engine.QuitRequested);
    }

    [Fact]
    public void EverySceneChangeShowsAnInterstitial()
    {
        ToGame();
        // ToGame changes scene twice, 0 to 1 and 1 to 2, hence two interstitials.
        Assert.Equal(2, Engine.Log.Count(l => l == "[AdMob] interstitial shown"));
    }
}
