/*
 * Plays the battle round in sceneBattle through scripted host commands and checks player data, the
 * obstacle list and what the screen shows after each step. Each test starts a round, presses the
 * touch area to begin play, then advances time and asserts what the game recorded. Later asserts
 * in a test depend on the state left by the steps before them, so the steps cannot be reordered.
 */
using UnityEngine;
using Xunit;

// The round in sceneBattle, played through the host.
public class RoundTests : HostTest
{
    [Fact]
    public void FirstTouchStartsTheRoundAndObstaclesSpawnScrollAndGo()
    {
        StartRound();
        // With the item chance minimum at zero before the first touch, the first obstacle comes
        // without an active item, as asserted below.
        Walls.ItemPercentMin = 0;
        // One press hides the touch prompt, counts one play and spawns exactly one obstacle.
        Run("press " + Battle + "Touch");
        Assert.False(Shown(Battle + "TouchStart"));
        Assert.Equal(1, PlayerDataManager.GetPlayAmount());
        ZhuziControl first = Obstacles[0];
        Assert.Single(Obstacles);
        Assert.False(first.Item.activeSelf);

        // From a 100% chance on, every obstacle carries an item or a coin.
        Walls.ItemPercentMin = 100;
        Fly(2f);
        Assert.Equal(2, Obstacles.Count);
        Assert.True(Obstacles[1].Item.activeSelf);
        // Obstacles scroll together, so the first stays 111 × 0.0065 = 0.7215 units left of the
        // second, checked to three decimals.
        Assert.Equal(Obstacles[1].Trans.localPosition.x - 111 * 0.0065f, first.Trans.localPosition.x, 3);
        // The background moves too: after the two seconds its scale x is 0.3012 to four places and
        // the front layer has passed below x = 0.
        Assert.Equal(0.3012f, Walls.bak1_trans.localScale.x, 4);
        Assert.True(Walls.bak_front1.localPosition.x < 0f);

        Fly(4f);
        // After four more seconds the first obstacle is destroyed; Unity's overloaded == then
        // reports it as null, and the list no longer holds it.
        Assert.True(first == null);
        Assert.DoesNotContain(first, Obstacles);
    }

    [Fact]
    public void GapsScoreAndPickUpsGiveCoinsAndItems()
    {
        // Seeds earlier data: a best score of 1, and item 6 already owned with 9 collected, so one
        // more pickup of it makes 10.
        PlayerDataManager.SaveMaxScoreTotal(1);
        PlayerDataManager.SaveItemData_isGet(6, true);
        PlayerDataManager.SaveItemData_Amount(6, 9);
        StartRound();
        Run("press " + Battle + "Touch");
        // Item data 0 on the first obstacle together with its gap gives the 101 points checked
        // below.
        Obstacles[0].SetItemData(ItemDataManager.Get_ItemData(0));
        FlyToScore(1);
        Assert.True(Shown(Battle + "New"));
        Assert.Contains("sound: new_record", Output.ToString());
        Fly(1.1f);
        Assert.Equal("Point 101", Label(Battle + "Point"));
        Assert.Equal(101, PlayerDataManager.GetPoint());

        // Item 5 is given to two obstacles in a row: the first pickup shows the new-item
        // achievement, the second the count tip with 2 of 10.
        Next.SetItemData(ItemDataManager.Get_ItemData(5));
        FlyToScore(2);
        Assert.Equal("获得新道具 阴阳玉 !", Label("UI_Root_Tips(Clone)/Achieve/Label"));
        Next.SetItemData(ItemDataManager.Get_ItemData(5));
        FlyToScore(3);
        Assert.Equal("阴阳玉 2/10", Label("UI_Root_Tips(Clone)/Tips_Get/Label"));
        // The tenth item 6 triggers the collection achievement seen in the same popup label.
        Next.SetItemData(ItemDataManager.Get_ItemData(6));
        FlyToScore(4);
        Assert.Equal("收集10个PAD达成!", Label("UI_Root_Tips(Clone)/Achieve/Label"));

        Assert.Equal("Item 1.3%", Label(Battle + "Item"));
        Assert.Equal(2, PlayerDataManager.GetItemData_Amount(5));
        Assert.Equal(10, PlayerDataManager.GetItemData_Amount(6));
        // 104 is the 101 from the first gap and pickup plus 1 for each of the three later gaps.
        Assert.Equal(104, PlayerDataManager.GetPointTotal());
        Assert.True(PlayerDataManager.GetTouchAmount() > 10);
        // Many touches but still one play: only the round's first touch counts as a play.
        Assert.Equal(1, PlayerDataManager.GetPlayAmount());
    }

    static void FlyToDeath()
    {
        // Stops as soon as a death is recorded and after at most 300 frames, so the test cannot
        // hang if the player never hits a wall.
        for (int i = 0; i < 300 && PlayerDataManager.GetDeathAmount() == 0; i++) Engine.Frame();
    }

    [Fact]
    public void HittingAWallEndsTheRoundAndTheResultShowsTwoSecondsLater()
    {
        StartRound();
        Run("press " + Battle + "Touch");
        FlyToScore(1);
        FlyToDeath();
        Assert.Equal(1, PlayerDataManager.GetDeathAmount());
        Assert.Equal(1, PlayerDataManager.GetMaxScoreTotal());
        Assert.Equal(1, PlayerDataManager.GetGrossScore());
        Assert.Equal(1f, PlayerDataManager.GetRecentPoint());
        Assert.Contains("sound: death", Output.ToString());

        // The result panel appears between 1.9 and 2.05 seconds after the death.
        Run("wait 1.9");
        Assert.False(Shown(Battle + "GameOver"));
        Run("wait 0.15");
        Assert.Equal("1", Label(Battle + "GameOver/Score"));
        Assert.Equal("1", Label(Battle + "GameOver/Best"));
        Assert.Equal("Point +1", Label(Battle + "GameOver/Point"));
        Assert.Equal("Item +0", Label(Battle + "GameOver/Item"));
        Assert.False(Shown(Battle + "Score"));

        // Restart fades the screen in; 0.4 seconds later it is fully covered while the round is
        // reset beneath it.
        Run("click " + Battle + "GameOver/Restart", "wait 0.4");
        Assert.Equal(1f, GameObject.Find("UI_Root_Fade(Clone)/Fade").GetComponent<UISprite>().alpha);
        Assert.False(Shown(Battle + "GameOver"));
        Assert.Empty(Obstacles);
        Assert.Equal(new Vector3(-0.3f, 0f, 0f), Player.position);
        Assert.True(Shown(Battle + "TouchStart"));
        Assert.Equal("0", Label(Battle + "Score"));
        // One second on, the fade has cleared, and the next press starts a second play with a
        // single new obstacle.
        Run("wait 1", "press " + Battle + "Touch");
        Assert.Equal(0f, GameObject.Find("UI_Root_Fade(Clone)/Fade").GetComponent<UISprite>().alpha);
        Assert.Equal(2, PlayerDataManager.GetPlayAmount());
        Assert.Single(Obstacles);
    }

    [Fact]
    public void PauseStopsTimeAndContinueOrExitRestoresIt()
    {
        StartRound();
        // Pausing before the first touch sets time scale to 0 and hides the touch prompt; Return
        // restores both.
        Run("click " + Battle + "PauseButton");
        Assert.True(Shown(Battle + "Pause"));
        Assert.False(Shown(Battle + "TouchStart"));
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains("sound: pause", Output.ToString());
        Run("click " + Battle + "Pause/Return");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Shown(Battle + "Pause"));
        Assert.True(Shown(Battle + "TouchStart"));

        Run("press " + Battle + "Touch", "click " + Battle + "PauseButton");
        Vector3 obstacle = Obstacles[0].Trans.position, player = Player.position;
        // With time scale at 0, a second of waiting moves neither the obstacle nor the player.
        Run("wait 1");
        Assert.Equal(obstacle, Obstacles[0].Trans.position);
        Assert.Equal(player, Player.position);
        // Exit leaves the pause with time scale back at 1, and within 1.5 seconds the home scene
        // is loaded.
        Run("click " + Battle + "Pause/Exit", "wait 1.5");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("sceneHome", Application.loadedLevelName);
        Assert.True(Shown(Home + "Page/Play"));
    }
}
