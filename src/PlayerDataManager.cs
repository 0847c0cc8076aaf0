/*
 * Stores all player progress in PlayerPrefs through static save and get pairs, each bound to a
 * fixed key, and the getters return 0 when nothing is saved. Badge and item state use one key per
 * ID, built by appending the ID to a prefix in a shared StringBuilder. Recent points form a
 * ten-slot ring buffer that GetRecentPoint averages, and SaveAll flushes pending changes to
 * storage.
 */
using System;
using System.Text;
using UnityEngine;

public class PlayerDataManager : MonoBehaviour
{
    public PlayerDataManager()
    {

    }
    //Save Key
    private static StringBuilder Text = new StringBuilder();
    private static string SaveKey_Player_Point = "Point";
    private static string SaveKey_Player_PointTotal = "PointTotal";
    /// <summary>
    /// Ten slots for the ring buffer in SaveRecentPoint. The count matches the wrap after index 9
    /// and the loop of 10 in GetRecentPoint.
    /// </summary>
    private static string[] SaveKey_Player_PointList = new string[] { "Point1", "Point2", "Point3", "Point4", "Point5", "Point6", "Point7", "Point8", "Point9", "Point10" };
    private static string SaveKey_Player_PointListIndex = "PointListIndex";
    private static string SaveKey_Player_GrossScore = "GrossScore";
    private static string SaveKey_Player_MaxScoreTotal = "MaxScoreTotal";
    private static string SaveKey_Player_PlayAmount = "PlayAmount";
    private static string SaveKey_Player_PlayTime = "PlayTime";
    private static string SaveKey_Player_DeathAmount = "DeathAmount";
    private static string SaveKey_Player_TouchAmount = "TouchAmount";
    private static string SaveKey_Badges_isGet = "Badges_isGet";

    private static string SaveKey_Item_isGet = "Item_isGet";
    private static string SaveKey_Item_Amount = "Item_Amount";

    public static void DeleteAllData()
    {
        // Clears every PlayerPrefs key, including keys this class does not define.
        PlayerPrefs.DeleteAll();
    }
    public static void SavePoint(int val)
    {
        PlayerPrefs.SetInt(SaveKey_Player_Point, val);
    }
    public static int GetPoint()
    {
        return PlayerPrefs.GetInt(SaveKey_Player_Point, 0);
    }
    public static void SavePointTotal(int val)
    {
        PlayerPrefs.SetInt(SaveKey_Player_PointTotal, val);
    }
    public static int GetPointTotal()
    {
        return PlayerPrefs.GetInt(SaveKey_Player_PointTotal, 0);
    }
    public static void SaveGrossScore(int val)
    {
        PlayerPrefs.SetInt(SaveKey_Player_GrossScore, val);
    }
    public static int GetGrossScore()
    {
        return PlayerPrefs.GetInt(SaveKey_Player_GrossScore, 0);
    }
    /// <summary>
    /// Writes into the slot at the stored index, then advances the index. After a write to slot 9
    /// the index wraps to 0, so an eleventh save overwrites the first. RecentCount counts every
    /// save, not only the ten that are kept.
    /// </summary>
    public static void SaveRecentPoint(int val)
    {
        int index = PlayerPrefs.GetInt(SaveKey_Player_PointListIndex, 0);
        PlayerPrefs.SetInt(SaveKey_Player_PointList[index], val);
        index++;
        if (index > 9)
        {
            index = 0;
        }
        PlayerPrefs.SetInt(SaveKey_Player_PointListIndex, index);
        PlayerPrefs.SetInt("RecentCount", PlayerPrefs.GetInt("RecentCount", 0) + 1);
    }
    /// <summary>
    /// Sums all ten slots and divides by the save count capped at 10. For example, saves of 30, 40
    /// and 50 give 120 / 3 = 40. Before any save, every slot reads 0 and the default count of 1
    /// gives a result of 0.
    /// </summary>
    public static float GetRecentPoint()
    {
        int val = 0;
        for (int i = 0; i < 10; i++)
        {
            val += PlayerPrefs.GetInt(SaveKey_Player_PointList[i], 0);
        }
        int amount = PlayerPrefs.GetInt("RecentCount", 1);
        if (amount > 10)
        {
            amount = 10;
        }
        return (float)val / amount;
    }
    public static void SaveMaxScoreTotal(int val)
    {
        PlayerPrefs.SetInt(SaveKey_Player_MaxScoreTotal, val);
    }
    public static int GetMaxScoreTotal()
    {
        return PlayerPrefs.GetInt(SaveKey_Player_MaxScoreTotal, 0);
    }
    public static void SavePlayAmount(int val)
    {
        PlayerPrefs.SetInt(SaveKey_Player_PlayAmount, val);
    }
    public static int GetPlayAmount()
    {
        return PlayerPrefs.GetInt(SaveKey_Player_PlayAmount, 0);
    }
    public static float GetMeanScore()
    {
        int GrossScore = GetGrossScore();
        int PlayAmount = GetPlayAmount();
        // Returns 0 instead of dividing when either total is zero or negative.
        if (GrossScore <= 0 || PlayAmount <= 0)
        {
            return 0;
        }
        return (float)GrossScore / (float)PlayAmount;
    }
    public static void SavePlayTime(int val)
    {
        PlayerPrefs.SetInt(SaveKey_Player_PlayTime, val);
    }
    public static int GetPlayTime()
    {
        return PlayerPrefs.GetInt(SaveKey_Player_PlayTime, 0);
    }
    public static void SaveDeathAmount(int val)
    {
        PlayerPrefs.SetInt(SaveKey_Player_DeathAmount, val);
    }
    public static int GetDeathAmount()
    {
        return PlayerPrefs.GetInt(SaveKey_Player_DeathAmount, 0);
    }
    public static void SaveTouchAmount(int val)
    {
        PlayerPrefs.SetInt(SaveKey_Player_TouchAmount, val);
    }
    public static int GetTouchAmount()
    {
        return PlayerPrefs.GetInt(SaveKey_Player_TouchAmount, 0);
    }


    public static void SaveBadgesData_isGet(int ID, bool isGet)
    {
        Text.Length = 0;
        // The key is the prefix plus the ID, for example Badges_isGet3 for ID 3, and the flag is
        // stored as 1 or 0.
        Text.Append(SaveKey_Badges_isGet).Append(ID);
        PlayerPrefs.SetInt(Text.ToString(), Convert.ToInt32(isGet));
    }
    public static bool GetBadgesData_isGet(int ID)
    {
        Text.Length = 0;
        Text.Append(SaveKey_Badges_isGet).Append(ID);
        return Convert.ToBoolean(PlayerPrefs.GetInt(Text.ToString(), 0));
    }
    public static void SaveItemData_isGet(int ID, bool isGet)
    {
        Text.Length = 0;
        Text.Append(SaveKey_Item_isGet).Append(ID);
        PlayerPrefs.SetInt(Text.ToString(), Convert.ToInt32(isGet));
    }
    public static bool GetItemData_isGet(int ID)
    {
        Text.Length = 0;
        Text.Append(SaveKey_Item_isGet).Append(ID);
        return Convert.ToBoolean(PlayerPrefs.GetInt(Text.ToString(), 0));
    }
    public static void SaveItemData_Amount(int ID, int Amount)
    {
        // Caps the amount at the per-item maximum from ItemDataManager, so saving 15 stores 10.
        if (Amount > ItemDataManager.Get_ItemCollectionAmount())
        {
            Amount = ItemDataManager.Get_ItemCollectionAmount();
        }
        Text.Length = 0;
        Text.Append(SaveKey_Item_Amount).Append(ID);
        PlayerPrefs.SetInt(Text.ToString(), Amount);
    }
    public static int GetItemData_Amount(int ID)
    {
        Text.Length = 0;
        Text.Append(SaveKey_Item_Amount).Append(ID);
        return PlayerPrefs.GetInt(Text.ToString(), 0);
    }
    public static void SaveAll()
    {
        // Writes pending PlayerPrefs changes to storage. SceneDataManager calls it before each
        // scene load.
        PlayerPrefs.Save();
    }
}
