/*
 * Starts the host on the desktop or on Android and checks the platform-bound features:
 * screenshots, play-time counting, saving in the background, key handling, sharing, quitting and
 * ads. Calls that reach the Android SDK show up as "android: " lines in Output, so tests count
 * that text to see what reached the SDK and how often. Saved data is read back as text from
 * PrefsFile.
 */
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// Screenshot, play time, background, keys, share, quitting and ads.
public class SystemTests : HostTest
{
    /// <summary>
    /// Counts non-overlapping matches of part; escaping makes characters such as "(" match
    /// literally.
    /// </summary>
    static int Count(string text, string part) { return Regex.Matches(text, Regex.Escape(part)).Count; }

    [Fact]
    public void ScreenshotButtonWritesTheFileAndExitGoesHome()
    {
        // Old screenshots are deleted first, so Assert.Single finds only the one this test takes.
        foreach (string old in Directory.GetFiles(Application.persistentDataPath, "Screenshot *")) File.Delete(old);
        StartRound();
        // Three and a half seconds after the first touch the round has ended and the result panel
        // with its camera button is shown.
        Run("press " + Battle + "Touch", "wait 3.5", "click " + Battle + "GameOver/Camera");
        string shot = Path.GetFileName(Assert.Single(Directory.GetFiles(Application.persistentDataPath, "Screenshot *")));
        // The name holds the date and time as six dash-separated numbers, then a space before the
        // upper-case .PNG extension.
        Assert.Matches(@"^Screenshot \d{4}-\d\d-\d\d-\d\d-\d\d-\d\d \.PNG$", shot);

        Run("click " + Battle + "GameOver/Exit", "wait 1.5");
        Assert.Equal("sceneHome", Application.loadedLevelName);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void EveryMinuteOfPlayAddsSixtySeconds()
    {
        Host.Start(RuntimePlatform.WindowsPlayer);
        // Play time grows in whole minutes: still 0 after 59 seconds, 60 once a full minute has
        // passed.
        Run("wait 59");
        Assert.Equal(0, PlayerDataManager.GetPlayTime());
        Run("wait 1.1");
        Assert.Equal(60, PlayerDataManager.GetPlayTime());
    }

    [Fact]
    public void GoingToTheBackgroundSavesAndResumingReappliesTheResolution()
    {
        Host.Start(RuntimePlatform.WindowsPlayer);
        // Deleting the file first shows that the pause itself writes the prefs, including Point=5.
        File.Delete(PrefsFile);
        PlayerDataManager.SavePoint(5);
        Run("pause");
        Assert.Contains("Point=5", File.ReadAllText(PrefsFile));

        // After the medium setting gives a width of 1280, the window is changed to 640 by 480;
        // resuming applies 1280 by 720 again.
        ResolutionManager.getInstance().SetResolution(ResolutionType.Medium);
        Assert.Equal(1280, Screen.width);
        Screen.SetResolution(640, 480, false);
        Run("resume");
        Assert.Equal(1280, Screen.width);
        Assert.Equal(720, Screen.height);
    }

    [Fact]
    public void EscapeOnTheDesktopAsksToDeleteAllData()
    {
        Host.Start(RuntimePlatform.WindowsPlayer);
        PlayerDataManager.SavePoint(500);
        // On the desktop Escape asks to delete all data; Cancel keeps Point at 500, OK clears it
        // to 0, and the dialog closes within 0.5 seconds either way.
        Run("key Escape");
        Assert.Equal("是否删除所有游戏数据?", Label(Dialog + "Label"));
        Run("click " + Dialog + "Cancel", "wait 0.5");
        Assert.False(Shown("UI_Root_Message(Clone)"));
        Assert.Equal(500, PlayerDataManager.GetPoint());

        Run("key Escape", "click " + Dialog + "OK", "wait 0.5");
        Assert.False(Shown("UI_Root_Message(Clone)"));
        Assert.Equal(0, PlayerDataManager.GetPoint());
    }

    [Fact]
    public void AndroidKeysSaveAndEscapeAsksToQuit()
    {
        Host.Start(RuntimePlatform.Android);
        File.Delete(PrefsFile);
        // On Android the Home key writes the prefs file that was deleted just before.
        Run("key Home");
        Assert.True(File.Exists(PrefsFile));
        // Escape asks to quit, and quitting is requested only once OK is clicked.
        Run("key Escape");
        Assert.Equal("是否退出游戏?", Label(Dialog + "Label"));
        Assert.False(Engine.QuitRequested);
        Run("click " + Dialog + "OK");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void ShareReachesTheSdkOnAndroidAtMostOnceASecond()
    {
        Host.Start(RuntimePlatform.Android);
        GameObject manager = GameDataManager.getInstance().gameObject;
        // Two shares in the same moment reach the SDK once; after a second the next one gets
        // through, making two.
        manager.SendMessage("Share", null, SendMessageOptions.DontRequireReceiver);
        manager.SendMessage("Share", null, SendMessageOptions.DontRequireReceiver);
        Assert.Equal(1, Count(Output.ToString(), "android: share("));
        Run("wait 1");
        manager.SendMessage("Share", null, SendMessageOptions.DontRequireReceiver);
        Assert.Equal(2, Count(Output.ToString(), "android: share("));
    }

    [Fact]
    public void QuitSavesOrDeletesAllData()
    {
        Host.Start(RuntimePlatform.WindowsPlayer);
        PlayerDataManager.SavePoint(9);
        // QuitGame writes the prefs before asking to quit; QuitGameAndDeleteAllData leaves the
        // file empty.
        GameDataManager.getInstance().QuitGame();
        Assert.True(Engine.QuitRequested);
        Assert.Contains("Point=9", File.ReadAllText(PrefsFile));
        GameDataManager.getInstance().QuitGameAndDeleteAllData();
        Assert.Equal("", File.ReadAllText(PrefsFile));
    }

    [Fact]
    public void BannerCallsReachTheSdkOnAndroidAndCallbacksLogOnlyWhenAsked()
    {
        Host.Start(RuntimePlatform.Android);
        // Starting on Android already sends three SDK calls before any ad method of the test is
        // used.
        string home = Output.ToString();
        Assert.Contains("android: addBannerAd(YOUR_MOGO_APP_ID, isTop)", home);
        Assert.Contains("android: showMogoDownloadShowDialog()", home);
        Assert.Contains("android: setMogoVisibilityGone()", home);
        ADManager ads = ADManager.getInstance();
        ads.ShowBannerAD();
        ads.RefreshBannerAD();
        Assert.Contains("android: setMogoVisibility()", Output.ToString());
        Assert.Contains("android: refreshAdsmogoView()", Output.ToString());

        // The receive callback logs through the SDK only while the private isShowAndroidLog flag
        // is set, which the test sets by reflection.
        ads.gameObject.SendMessage("onAdsMogoReceiveAd", null, SendMessageOptions.DontRequireReceiver);
        Assert.DoesNotContain("showAndroidLog", Output.ToString());
        typeof(ADManager).GetField("isShowAndroidLog", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(ads, true);
        ads.gameObject.SendMessage("onAdsMogoReceiveAd", null, SendMessageOptions.DontRequireReceiver);
        Assert.Contains("android: showAndroidLog(onAdsMogoReceiveAd)", Output.ToString());
    }

    [Fact]
    public void NothingReachesTheSdkOnTheDesktop()
    {
        StartRound();
        // On the desktop a whole round with pause, share and result panel sends no line starting
        // with "android:".
        Run("press " + Battle + "Touch", "click " + Battle + "PauseButton", "click " + Battle + "Pause/Return", "wait 3");
        GameDataManager.getInstance().gameObject.SendMessage("Share", null, SendMessageOptions.DontRequireReceiver);
        ADManager.getInstance().Share();
        Assert.True(Shown(Battle + "GameOver"));
        Assert.DoesNotContain("android:", Output.ToString());
    }
}
