/*
 * Builds each screen through UI_Manager and drives the fade, tip and message screens through their
 * static managers, checking widgets by their scene paths. Widgets are looked up by path each time,
 * because a closed screen is destroyed and the next call builds a new one under the same path.
 */
using UnityEngine;
using Xunit;

// The screens built from their prefabs, driven through their managers.
public class ScreenTests : GameTest
{
    static T Widget<T>(string path) where T : Component
    {
        GameObject go = GameObject.Find(path);
        // Returns null instead of throwing when nothing is at the path, so tests can assert that a
        // widget is gone.
        return go == null ? null : go.GetComponent<T>();
    }

    static void Click(string path)
    {
        // Acts as a button press by sending OnClick; if the path finds nothing, the call throws.
        GameObject.Find(path).SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
    }

    [Fact]
    public void EveryScreenBuildsAndAClosedOneIsBuiltAgainOnNextUse()
    {
        UI_Manager ui = UI_Manager.getInstance();
        Assert.NotNull(ui.Create_Home());
        Assert.NotNull(ui.Create_Battle());
        Assert.NotNull(ui.Create_Fade());
        Assert.NotNull(ui.Create_Tips());
        Assert.NotNull(ui.Create_Message());
        UI_Battle_Manager.Set_Score(12);
        Assert.Equal("12", Widget<UILabel>("UI_Root_Battle(Clone)/Score").text);
        Assert.DoesNotContain("error", Output.ToString());

        GameObject home = ui.mHome;
        // Hide only deactivates the screen; Close destroys it, and once the frame has run the old
        // reference compares to null while the next manager call builds a new copy.
        UI_Home_Manager.Hide();
        Assert.False(home.activeSelf);
        UI_Home_Manager.Open();
        UI_Home_Manager.Close();
        Engine.Frame();
        Assert.True(home == null);
        UI_Home_Manager.Set_Play_Score(3);
        Assert.NotSame(home, ui.mHome);
        Assert.Equal("3", Widget<UILabel>("UI_Root_Home(Clone)/Page/Play/Score").text);
    }

    [Fact]
    public void FadeInCallsBackOnceCoveredAndBlocksInputUntilTheNextFadeOutEnds()
    {
        // covered counts fade callbacks; the fade-out callback adds 10 so it can be told apart
        // from the fade-in one.
        int covered = 0;
        UI_Fade_Manager.Set_FadeIn(0.35f, par => covered++, null);
        UISprite screen = Widget<UISprite>("UI_Root_Fade(Clone)/Fade");
        BoxCollider blocker = screen.gameObject.GetComponent<BoxCollider>();
        Assert.True(blocker.enabled);
        // For a 0.35 second fade-in, the callback has not run at 0.3 seconds and has run once by
        // 0.4, with the screen fully covered.
        Wait(0.3f);
        Assert.Equal(0, covered);
        Wait(0.1f);
        Assert.Equal(1, covered);
        Assert.Equal(1f, screen.alpha);

        UI_Fade_Manager.Set_FadeOut(0.5f);
        // The collider keeps blocking input during the fade-out and is off only once the 0.5
        // second fade has ended.
        Wait(0.4f);
        Assert.True(blocker.enabled);
        Wait(0.2f);
        Assert.False(blocker.enabled);
        Assert.Equal(0f, screen.alpha);

        // A fade-in without a callback leaves the count at 1; the fade-out callback then adds 10,
        // giving 11.
        UI_Fade_Manager.Set_FadeIn(0.35f);
        Wait(0.4f);
        Assert.True(blocker.enabled);
        Assert.Equal(1, covered);
        UI_Fade_Manager.Set_FadeOut(0.5f, par => covered += 10, null);
        Wait(0.6f);
        Assert.False(blocker.enabled);
        Assert.Equal(11, covered);
    }

    [Fact]
    public void PopupsShowTheirTextThenHideThemselves()
    {
        UI_Tips_Manager.Set_Achieve_Show("获得新道具 茶 !");
        Assert.Equal("获得新道具 茶 !", Widget<UILabel>("UI_Root_Tips(Clone)/Achieve/Label").text);
        UI_Tips_Manager.Set_TipsGet_Show("茶 2/10");
        Assert.Equal("茶 2/10", Widget<UILabel>("UI_Root_Tips(Clone)/Tips_Get/Label").text);
        // The count tip is gone by 1.6 seconds while the achievement popup stays until somewhere
        // between 1.6 and 2.4 seconds.
        Wait(1.6f);
        Assert.Null(GameObject.Find("UI_Root_Tips(Clone)/Tips_Get"));
        Assert.NotNull(GameObject.Find("UI_Root_Tips(Clone)/Achieve"));
        Wait(0.8f);
        Assert.Null(GameObject.Find("UI_Root_Tips(Clone)/Achieve"));

        // Showing the tip again after it removed itself gives a label at full opacity.
        UI_Tips_Manager.Set_TipsGet_Show("茶 3/10");
        Assert.Equal(1f, Widget<UILabel>("UI_Root_Tips(Clone)/Tips_Get/Label").alpha);
    }

    [Fact]
    public void DialogButtonsCallTheirHandlersWithTheirParametersAndCloseIt()
    {
        object ok = null, cancel = null;
        // Each handler gets the parameter passed with it: 1 for OK, 2 for Cancel.
        UI_Message_Manager.Open_OKCANCEL("是否删除所有游戏数据?", par => ok = par, 1, par => cancel = par, 2);
        Assert.Equal("是否删除所有游戏数据?", Widget<UILabel>("UI_Root_Message(Clone)/OKCANCEL/Label").text);
        Assert.Contains("sound: message", Output.ToString());
        Click("UI_Root_Message(Clone)/OKCANCEL/OK");
        Assert.Equal(1, ok);
        Assert.Null(cancel);

        // Closing the dialog with a handler that closes the whole message screen removes its root
        // within 0.3 seconds.
        UI_Message_Manager.Close_OKCANCEL(par => UI_Message_Manager.Close(), null);
        Wait(0.3f);
        Assert.Null(GameObject.Find("UI_Root_Message(Clone)"));

        UI_Message_Manager.Open_OKCANCEL("是否退出游戏?", par => ok = par, 3, par => cancel = par, 4);
        // Cancel on the new dialog passes 4 and leaves ok at the 1 from the first dialog.
        Click("UI_Root_Message(Clone)/OKCANCEL/Cancel");
        Assert.Equal(4, cancel);
        Assert.Equal(1, ok);
    }
}
