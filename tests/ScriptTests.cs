/*
 * Tests microwave power lookups, the Android share and native-plugin calls, localization, sound
 * playback, the MyUtils helpers and the saved lock flag. Several tests run commands through the
 * GameTest helpers or call game code directly, then compare the text lines gathered in Engine.Log.
 * Others check returned values, UI component state or PlayerPrefs.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using GlobalStats;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScriptTests : GameTest
{
    [Fact]
    public void PowerLabelsAndSecondsAgree()
    {
        // Each tuple is indexed by (int)power, so w200, w500 and w1000 must cast to 0, 1 and 2.
        // For example, w500 selects ("10 Sec", 10).
        var expected = new[] { ("5 Sec", 5), ("10 Sec", 10), ("15 Sec", 15) };
        foreach (var power in new[] { PowerValuer.w200, PowerValuer.w500, PowerValuer.w1000 })
        {
            GlobalObserver.ActualPowerMicroWave = power;
            Assert.Equal(expected[(int)power], (GlobalObserver.getPowerText(power), GlobalObserver.getTimeAtPower()));
        }
        // getTimeAtPower takes no argument and reads ActualPowerMicroWave, so the out-of-range
        // value 3 is stored first.
        GlobalObserver.ActualPowerMicroWave = (PowerValuer)3;
        Assert.Throws<ArgumentOutOfRangeException>(() => GlobalObserver.getPowerText((PowerValuer)3));
        Assert.Throws<ArgumentOutOfRangeException>(() => GlobalObserver.getTimeAtPower());
    }

    [Fact]
    public void ShareWritesThePngAndTheIntentCarriesTheTextAndTheFile()
    {
        ToGame();
        Run("click ShareButton");
        Assert.True(Printed("[Java] android.content.Intent.putExtra(android.content.Intent.EXTRA_TEXT, Share " + Localization.inst.GetString("appName") + "#valvavio https://link.example/app)"));
        // Single requires exactly one EXTRA_STREAM line per share.
        var stream = Engine.Log.Single(l => l.Contains("EXTRA_STREAM"));
        // The file path is the text after "java.io.File(", with the closing parenthesis trimmed.
        var path = stream.Split("java.io.File(")[1].TrimEnd(')');
        Assert.StartsWith(Application.persistentDataPath + "/img_", path);
        // These are the first four bytes of the PNG file signature, so the saved image is a real
        // PNG.
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(path).Take(4));
        Assert.Contains(Engine.Log, l => l.StartsWith("[Java] com.unity3d.player.UnityPlayer.currentActivity.startActivity(android.content.Intent.createChooser("));
        Run("call Share Share.OnShareSimpleText Hello");
        // Last is used because the earlier image share also logged a setType line.
        Assert.Equal("[Java] android.content.Intent.setType(text/plain)", Engine.Log.Last(l => l.Contains("setType")));
    }

    [Fact]
    public void NativeFeaturesReachTheJavaPluginWithTheirArguments()
    {
        const string native = "[Java] ozgurgorgulu.unitydeviceinfoplugin.Native.";
        // SetContext is logged at startup, before any of the calls below run.
        Assert.True(Printed(native + "SetContext(com.unity3d.player.UnityPlayer.currentActivity)"));
        Run("call NativeFeatues NativeFeatues.ShowShortToast Hi there", "call NativeFeatues NativeFeatues.ShowLongToast Bye",
            "call NativeFeatues NativeFeatues.ShowAlertDialog", "call NativeFeatues NativeFeatues.Share",
            "call NativeFeatues NativeFeatues.OpenCamera", "call NativeFeatues NativeFeatues.SendNotification");
        // Skip(1) drops the SetContext line, leaving one line per call in call order. The boolean
        // in ShowToast is False for the short toast and True for the long one.
        Assert.Equal(new[]
        {
            "ShowToast(Hi there, False)", "ShowToast(Bye, True)",
            "ShowAlertDialog(This is alert dialog title., Sample message, Dismiss, True)",
            "Share(This is shared text., Example share intent)", "OpenCamera()",
            "SendNotification(Notification title, Notification content)"
        }, Engine.Log.Where(l => l.StartsWith(native)).Skip(1).Select(l => l.Substring(native.Length)));
    }

    [Fact]
    public void TextsAreEnglishOrRussianByTheSystemLanguage()
    {
        Assert.Equal("Privacy Policy", Get<Text>("Label").text);
        foreach (var culture in new[] { "ru-RU", "uk-UA" })
        {
            CultureInfo.CurrentUICulture = new CultureInfo(culture);
            // Reset and Start reload the texts under the new culture. Both ru-RU and uk-UA must
            // give the Russian label.
            Engine.Reset();
            Engine.Start();
            Assert.Equal("Политика Конфеденциальности", Get<Text>("Label").text);
        }
        Assert.Equal("parse error", Localization.inst.GetString("PrivacyPolicy"));
    }

    [Fact]
    public void SoundsPlayLoopAndStop()
    {
        var sound = SoundController.Instance;
        sound.Play("burn0", true);
        sound.Play("click");
        // An unknown clip name produces no log line.
        sound.Play("nothing");
        sound.Stop("burn0");
        sound.Play("idle0", true);
        sound.StopAllSrc();
        // burn0 was already stopped, so StopAllSrc logs stops only for click and idle0.
        Assert.Equal(new[]
        {
            "[Sound] play burn0 (loop)", "[Sound] play click", "[Sound] stop burn0",
            "[Sound] play idle0 (loop)", "[Sound] stop click", "[Sound] stop idle0"
        }, Engine.Log.Where(l => l.StartsWith("[Sound]")));
    }

    [Fact]
    public void MyUtilsPickSourcesTintImagesAndSaveBools()
    {
        // An empty list yields the default value 0 instead of throwing.
        Assert.Equal(0, new List<int>().RandomElement());
        Assert.Equal(7, new List<int> { 7 }.RandomElement());
        var sources = SoundController.Instance.src;
        Assert.Equal("pop1", sources.GetElementAtName("pop1").clip.name);
        Assert.Null(sources.GetElementAtName("pop3"));
        Assert.Null(sources.GetEmptySrc());
        sources[0].Play();
        // After source 0 starts playing, the first idle source is source 1.
        Assert.Same(sources[1], sources.GetNotPlaying());

        var image = Get<Image>("Play");
        image.ToGray(0);
        Assert.Equal(Color.gray, image.color);
        image.ToWhite(1);
        // ToWhite with duration 1 has not changed the color yet.
        Assert.Equal(Color.gray, image.color);
        image.ToColor(Color.white, 0.5f);
        // The red channel goes from gray's 0.5 to 0.75, halfway to white's 1.
        Assert.Equal(0.75f, image.color.r);

        // A missing key reads as false, and the read also stores the key.
        Assert.False(MyUtils.LoadBool("sound"));
        Assert.True(PlayerPrefs.HasKey("sound"));
        MyUtils.SaveBool("sound", true);
        Assert.True(MyUtils.LoadBool("sound"));
    }

    [Fact]
    public void TheLockKeyAndItsSavedBoolDecideTheLock()
    {
        var call = new Calls.ItemsCalls { KeyLockName = "power", keyLockIntName = "2", isLockStarted = true };
        // The key is "lockStatusKey_", then the lock name, "_", and the int name.
        Assert.Equal("lockStatusKey_power_2", call.formatedLockKey);
        Assert.True(call.isLock);
        call.isLock = false;
        // The setter stores the bool as the string "False".
        Assert.Equal("False", PlayerPrefs.GetString("lockStatusKey_power_2"));
        Assert.False(call.isLock);
        PlayerPrefs.SetString("lockStatusKey_power_2", "locked");
        // A saved string that is not a bool throws when isLock is read.
        Assert.Throws<FormatException>(() => call.isLock);
    }
}
