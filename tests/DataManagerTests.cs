/*
 * Checks the static data managers against PlayerPrefs. Values are written through the save and set
 * methods, then read back either directly or after SetStatic clears a manager's isInit flag.
 * Clearing that flag makes the next read rebuild the catalogue from the saved prefs, which shows
 * the earlier writes persisted.
 */
using UnityEngine;
using Xunit;

// The saved statistics, the item and badge catalogues and their collection rates.
public class DataManagerTests : GameTest
{
    [Fact]
    public void RecentPointsAverageTheLastTenRounds()
    {
        Assert.Equal(0f, PlayerDataManager.GetRecentPoint());
        PlayerDataManager.SaveRecentPoint(100);
        PlayerDataManager.SaveRecentPoint(200);
        // Before ten rounds are saved, the average divides by the rounds saved so far: (100 + 200)
        // / 2 = 150, not 300 / 10.
        Assert.Equal(150f, PlayerDataManager.GetRecentPoint());

        // Together with the two earlier saves this makes 14 in all, so the index lands on 14 mod
        // 10 = 4.
        for (int i = 1; i <= 12; i++) PlayerDataManager.SaveRecentPoint(i);
        // The ring keeps rounds 3 to 12 and wraps its index back to slot 4.
        Assert.Equal(7.5f, PlayerDataManager.GetRecentPoint());
        Assert.Equal(4, PlayerPrefs.GetInt("PointListIndex", 0));
    }

    [Fact]
    public void MeanScoreIsGrossScoreOverRoundsAndZeroBeforeAny()
    {
        Assert.Equal(0f, PlayerDataManager.GetMeanScore());
        PlayerDataManager.SaveGrossScore(30);
        // Gross score with no rounds saved gives 0 rather than a division by zero. Once 4 rounds
        // are saved, 30 / 4 = 7.5.
        Assert.Equal(0f, PlayerDataManager.GetMeanScore());
        PlayerDataManager.SavePlayAmount(4);
        Assert.Equal(7.5f, PlayerDataManager.GetMeanScore());
    }

    [Fact]
    public void ItemCatalogueHoldsItemsZeroToNinetyAndKeepsTheirSavedState()
    {
        Assert.Equal(91, ItemDataManager.Get_ItemLength());
        Assert.Equal("游戏手柄", ItemDataManager.Get_ItemData(90).Name);
        Assert.True(ItemDataManager.Get_ItemData(0).isGet);
        Assert.Equal(0f, ItemDataManager.Get_ItemCollection());

        // Amounts are capped at 10 when saved; 45 items complete and the last one, 90, counted too.
        for (int i = 46; i <= 90; i++)
        {
            ItemDataManager.Set_ItemData_isGet(i, true);
            ItemDataManager.Set_ItemData_Amount(i, 10);
        }
        // 45 complete items give 0.5, so the rate is taken over 90 items. Item 0 is owned from the
        // start yet leaves the rate at 0.
        Assert.Equal(0.5f, ItemDataManager.Get_ItemCollection());
        ItemDataManager.Set_ItemData_Amount(90, 12);
        Assert.Equal(10, PlayerDataManager.GetItemData_Amount(90));

        // Forces the next Get_ItemData to reload from PlayerPrefs. Item 45 was never set, so it
        // stays unowned.
        SetStatic(typeof(ItemDataManager), "isInit", false);
        Assert.True(ItemDataManager.Get_ItemData(90).isGet);
        Assert.Equal(10, ItemDataManager.Get_ItemData(90).Amount);
        Assert.False(ItemDataManager.Get_ItemData(45).isGet);
        Assert.Equal("youxishoubing", ItemDataManager.Get_ItemSprite(90).name);
    }

    [Fact]
    public void BadgeCatalogueRatesAndSavedOwnership()
    {
        Assert.Equal(9, BadgesDataManager.Get_BadgesLength());
        Assert.Equal(9999, BadgesDataManager.Get_BadgesData((int)enum_Badges.Cirno).Value);
        BadgesDataManager.Set_BadgesData_isGet(1, true);
        struct_Badges yukari = BadgesDataManager.Get_BadgesData(8);
        yukari.isGet = true;
        BadgesDataManager.Set_BadgesData(yukari);
        BadgesDataManager.Set_BadgesData_isGet(2, true);
        // Badges 1, 8 and 2 are owned, giving 3 of 9. The copy returned by Get_BadgesData only
        // counts once it is written back through Set_BadgesData, as the reload below confirms.
        Assert.Equal(3f / 9f, BadgesDataManager.Get_BadgesCollection());

        SetStatic(typeof(BadgesDataManager), "isInit", false);
        Assert.True(BadgesDataManager.Get_BadgesData(8).isGet);
        Assert.False(BadgesDataManager.Get_BadgesData(0).isGet);
        Assert.Equal(3f / 9f, BadgesDataManager.Get_BadgesCollection());
    }
}
