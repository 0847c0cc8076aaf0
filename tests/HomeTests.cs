/*
 * Plays the home scene end to end through the host. Tests seed PlayerPrefs through the data
 * managers, start the host as a Windows player, and send it click and wait lines. They then read
 * labels and object presence by scene path. Values saved before Host.Start appear on the first
 * display. Values saved afterwards appear once a page is opened or reopened, which is how the menu
 * reload and the record page are checked.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The home scene, started by the host.
public class HomeTests : HostTest
{
    [Fact]
    public void HomeOpensOnThePlayPageWithTheSavedValues()
    {
        PlayerDataManager.SaveMaxScoreTotal(7);
        PlayerDataManager.SavePoint(250);
        PlayerDataManager.SaveItemData_isGet(5, true);
        PlayerDataManager.SaveItemData_Amount(5, 9);
        Host.Start(RuntimePlatform.WindowsPlayer);

        Assert.Equal("7", Label(Home + "Page/Play/Score"));
        Assert.Equal("Point 250", Label(Home + "Page/Play/Point"));
        Assert.Equal("Item 1.0%", Label(Home + "Page/Play/Item"));
        Assert.False(Shown(Home + "Page/Record"));
        // Exactly one root carries a GameDataManager after startup.
        Assert.Single(Engine.Roots.Where(r => r.GetComponent<GameDataManager>() != null));
        Application.targetFrameRate = 30;
        // A second InitData call leaves the frame rate assigned after startup untouched.
        GameDataManager.getInstance().InitData();
        Assert.Equal(30, Application.targetFrameRate);
        Assert.Contains("warning: This is WindowsMode ! Can not open ADS !", Output.ToString());
    }

    [Fact]
    public void MenuButtonsSwitchPagesReloadingTheirValues()
    {
        Host.Start(RuntimePlatform.WindowsPlayer);
        Run("click " + Home + "Menu/Record");
        Assert.True(Shown(Home + "Page/Record"));
        Assert.False(Shown(Home + "Page/Play"));
        Run("click " + Home + "Menu/Badges");
        Assert.True(Shown(Home + "Page/Badges"));
        Assert.False(Shown(Home + "Page/Record"));
        Run("click " + Home + "Menu/Item");
        Assert.True(Shown(Home + "Page/Item"));
        Assert.False(Shown(Home + "Page/Badges"));

        // Saved after startup, so the new value can only show because reopening Play reloads its
        // labels.
        PlayerDataManager.SavePoint(40);
        Run("click " + Home + "Menu/Play");
        Assert.Equal("Point 40", Label(Home + "Page/Play/Point"));
        Assert.False(Shown(Home + "Page/Item"));
    }

    [Fact]
    public void RecordPageShowsTheSavedStatistics()
    {
        Host.Start(RuntimePlatform.WindowsPlayer);
        PlayerDataManager.SaveMaxScoreTotal(12);
        PlayerDataManager.SavePoint(300);
        PlayerDataManager.SavePointTotal(900);
        PlayerDataManager.SaveRecentPoint(10);
        PlayerDataManager.SaveRecentPoint(20);
        PlayerDataManager.SaveTouchAmount(40);
        PlayerDataManager.SavePlayAmount(5);
        PlayerDataManager.SavePlayTime(3720);
        ItemDataManager.Set_ItemData_isGet(3, true);
        ItemDataManager.Set_ItemData_Amount(3, 9);
        BadgesDataManager.Set_BadgesData_isGet(2, true);
        Run("click " + Home + "Menu/Record");

        string[] names = { "Highest", "Point", "PointTotal", "Mean", "Touch", "Play", "Item", "Badges", "GameTime" };
        // Mean shows the recent-point average (10 + 20) / 2 = 15.0, not PointTotal over plays.
        // 3720 seconds is 62 minutes, shown as 1 hour 2 minutes. One badge of nine gives 11.1%.
        Assert.Equal(new[] { "12", "300", "900", "15.0", "40", "5", "1.0%", "11.1%", "1小时2分" }, names.Select(n => Label(Home + "Page/Record/" + n)));
    }

    [Fact]
    public void ItemPageListsEveryItemFromOne()
    {
        PlayerDataManager.SaveItemData_isGet(5, true);
        PlayerDataManager.SaveItemData_Amount(5, 3);
        PlayerDataManager.SaveItemData_isGet(7, true);
        PlayerDataManager.SaveItemData_Amount(7, 10);
        Host.Start(RuntimePlatform.WindowsPlayer);
        Run("click " + Home + "Menu/Item");

        string grid = Home + "Page/Item/Grid/";
        // Items 1 to 90 each get a child named with two digits, and item 0 is never listed.
        Assert.Equal(90, GameObject.Find(Home + "Page/Item/Grid").transform.childCount);
        Assert.Equal("yinyangyu", GameObject.Find(grid + "Item_05/Icon").GetComponent<UISprite>().spriteName);
        Assert.Equal(new[] { "阴阳玉", "灵梦的阴阳玉", "3/10" }, new[] { "Name", "Info", "Value" }.Select(n => Label(grid + "Item_05/" + n)));
        // An amount of 10 shows CLEAR with a gradient in place of the count.
        Assert.Equal("CLEAR", Label(grid + "Item_07/Value"));
        Assert.True(GameObject.Find(grid + "Item_07/Value").GetComponent<UILabel>().applyGradient);
        // An unowned item hides its name, info and icon and shows a count of 0 out of 10.
        Assert.Equal(new[] { "???", "尚未获得该道具", "0/10" }, new[] { "Name", "Info", "Value" }.Select(n => Label(grid + "Item_90/" + n)));
        Assert.Equal("unknown", GameObject.Find(grid + "Item_90/Icon").GetComponent<UISprite>().spriteName);
        Assert.Equal(120f, GameObject.Find(grid + "Item_02").transform.localPosition.x);
        Assert.Null(GameObject.Find(grid + "Item_00"));
    }

    [Fact]
    public void BadgesAreBoughtWithEnoughPointsAndRefusedOtherwise()
    {
        PlayerDataManager.SavePoint(20000);
        Host.Start(RuntimePlatform.WindowsPlayer);
        Run("click " + Home + "Menu/Badges");
        string grid = Home + "Page/Badges/Grid/";
        Assert.Equal("8000", Label(grid + "Marisa/Button/Value"));
        // Reimu's price label is red because the 20000 points fall short of its price, while
        // Marisa's 8000 is affordable.
        Assert.Equal(Color.red, GameObject.Find(grid + "Reimu/Button/Value").GetComponent<UILabel>().color);

        Run("click " + grid + "Marisa/Button");
        Assert.Equal("是否花费 Point 8000 购买?", Label(Dialog + "Label"));
        // The wait lets the dialog close before ownership, points and the dialog's absence are
        // checked.
        Run("click " + Dialog + "OK", "wait 0.5");
        Assert.Equal(12000, PlayerDataManager.GetPoint());
        Assert.True(PlayerDataManager.GetBadgesData_isGet(1));
        // Once a badge is owned, its price label gives way to its name.
        Assert.False(Shown(grid + "Marisa/Button/Value"));
        Assert.True(Shown(grid + "Marisa/Button/Name"));
        Assert.False(Shown("UI_Root_Message(Clone)"));
        Assert.Contains("sound: pay", Output.ToString());

        // Clicking an owned badge plays the badge sound instead of opening the purchase dialog.
        Run("click " + grid + "Marisa/Button");
        Assert.Contains("sound: badge", Output.ToString());
        // Cancel closes the dialog without buying, so Alice stays unowned.
        Run("click " + grid + "Alice/Button", "click " + Dialog + "Cancel", "wait 0.5");
        Assert.False(Shown("UI_Root_Message(Clone)"));
        Assert.False(PlayerDataManager.GetBadgesData_isGet(2));
        // An unaffordable badge only plays the error sound. No dialog opens and the points stay at
        // 12000.
        Run("click " + grid + "Reimu/Button");
        Assert.Contains("sound: error", Output.ToString());
        Assert.False(Shown("UI_Root_Message(Clone)"));
        Assert.Equal(12000, PlayerDataManager.GetPoint());
    }

    [Fact]
    public void StartFadesSavesAndLoadsTheRound()
    {
        Host.Start(RuntimePlatform.WindowsPlayer);
        // Deleting the prefs file first shows that pressing Start writes it again.
        File.Delete(PrefsFile);
        Run("click " + Home + "Page/Play/Start");
        UISprite fade = GameObject.Find("UI_Root_Fade(Clone)/Fade").GetComponent<UISprite>();
        Assert.Equal("sceneHome", Application.loadedLevelName);
        // The level switches after the 0.4-second fade-out, with the fade fully opaque at that
        // moment.
        Run("wait 0.4");
        Assert.Equal("sceneBattle", Application.loadedLevelName);
        Assert.True(File.Exists(PrefsFile));
        Assert.Equal(1f, fade.alpha);
        Assert.False(Shown(Home));
        Assert.True(Shown(Battle + "TouchStart"));
        // A further 0.8 seconds fades back to transparent, and the fade's collider ends disabled.
        Run("wait 0.8");
        Assert.Equal(0f, fade.alpha);
        Assert.False(fade.gameObject.GetComponent<BoxCollider>().enabled);
    }
}
