/*
 * Holds a static table of nine badges (ID, name, value, earned flag), filled on first use from
 * hard-coded names and values plus earned flags read through PlayerDataManager. The getters run
 * InitData when needed; the setters do not, and write the earned flag back through
 * PlayerDataManager.
 */
using UnityEngine;

public class BadgesDataManager : MonoBehaviour
{
	public BadgesDataManager ()
	{
	}
	
	private static int BadgesLength = 9;
	/// <summary>
	/// BadgesLength is declared first, so its value of 9 is already set when this array is sized.
	/// </summary>
	private static struct_Badges[] BadgesDataList = new struct_Badges[BadgesLength];
	private static float BadgesCollection = 0;

	private static bool isInit = false;
	/*******************************
	 *	获得勋章数据(数组形式)
	 * 
	 ********************************/
	public static struct_Badges[] Get_BadgesDataList ()
	{
		if (!isInit) {
			InitData ();
		}
		return BadgesDataList;
	}

	/*******************************
	 *	获得勋章数据(单个)
	 * 
	 ********************************/
	public static struct_Badges Get_BadgesData (int index)
	{
		if (!isInit) {
			InitData ();
		}
		// Index must be 0 to 8, or the array access throws.
		return BadgesDataList [index];
	}

	/*******************************
	 *	获得勋章个数
	 * 
	 ********************************/
	public static int Get_BadgesLength ()
	{
		if (!isInit) {
			InitData ();
		}
		return BadgesLength;
	}

	/*******************************
	 *	获得勋章收集率
	 * 
	 ********************************/
	public static float Get_BadgesCollection ()
	{
		if (!isInit) {
			InitData ();
		}
		int GetNum = 0;
		for (int i=0; i<BadgesLength; i++) {
			if (BadgesDataList [i].isGet) {
				GetNum++;
			}
		}
		// Casting to float avoids integer division; e.g. 3 earned gives 3 / 9 ≈ 0.333 instead of
		// 0.
		BadgesCollection = (float)GetNum / (float)BadgesLength;
		return BadgesCollection;
	}

	/*******************************
	 *	设定勋章数据
	 * 
	 ********************************/
	public static void Set_BadgesData (struct_Badges Data)
	{
		int ID = Data.ID;
		// Data.ID picks the slot and the whole entry is replaced, so an ID outside 0–8 throws.
		BadgesDataList [ID] = Data;
		PlayerDataManager.SaveBadgesData_isGet (ID, Data.isGet);
	}

	public static void Set_BadgesData_isGet (int ID, bool isGet)
	{
		// Does not trigger initialization, so Name and Value stay default until InitData runs.
		BadgesDataList [ID].isGet = isGet;
		PlayerDataManager.SaveBadgesData_isGet (ID, isGet);
	}


	/*******************************
	 *	初始化勋章数据
	 * 
	 ********************************/
	public static void InitData ()
	{
		if (isInit) {
			return;
		}
		
		// Set before filling, so the early return above skips any later call.
		isInit = true;
		SetData (0, "Reimu", 100000);
		SetData (1, "Marisa", 8000);
		SetData (2, "Alice", 7000);
		SetData (3, "Remilia", 10000);
		SetData (4, "Sakuya", 16000);
		SetData (5, "Cirno", 9999);
		SetData (6, "Sanae", 19450);
		SetData (7, "Yuyuko", 17000);
		SetData (8, "Yukari", 17000);
	}

	private static void SetData (int ID, string Name, int Value)
	{
		BadgesDataList [ID].ID = ID;
		BadgesDataList [ID].Name = Name;
		BadgesDataList [ID].isGet = PlayerDataManager.GetBadgesData_isGet(ID);
		BadgesDataList [ID].Value = Value;
	}	
}
