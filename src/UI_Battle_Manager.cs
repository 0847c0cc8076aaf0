using UnityEngine;

public class UI_Battle_Manager : MonoBehaviour
{
	/// <summary>
	/// Reached only through the static methods below; InitData fills it when the battle screen
	/// object is created.
	/// </summary>
	static UI_Battle_Data Data;

	//存储最后创建的界面，为了防止误以为界面没被销毁而继续使用而此时界面引用丢失的情况，在每次读取界面前判断界面是否一致
	static GameObject LastCreateUI = null;

	/// <summary>
	/// Lazily creates the battle screen when no instance is recorded. Relies on Create_Battle
	/// calling InitData; otherwise the stale or null Data is returned.
	/// </summary>
	static UI_Battle_Data GetData()
	{
		// Unity's overloaded null check also treats a destroyed object as null, so a screen
		// destroyed elsewhere is rebuilt here.
		if (LastCreateUI == null)
		{
			UI_Manager.getInstance().Create_Battle();
		}

		return Data;
	}

	/// <summary>
	/// 初始化界面数据
	/// </summary>
	/// <param name="go"></param>
	public static void InitData(GameObject go)
	{
		// A null object leaves the previous Data and LastCreateUI untouched.
		if (go != null)
		{
			Data = go.GetComponent<UI_Battle_Data>();

			LastCreateUI = go;
		}
	}

	public static void Set_PressScreenEvent(UIEventListener.VoidEvent fun)
	{
		GetData().Set_PressScreenEvent(fun);
	}
	public static void Set_Button_Exit(UIEventListener.VoidEvent fun)
	{
		GetData().Set_Button_Exit(fun);
	}
	/// <summary>
	/// 设置暂停游戏的按钮效果
	/// </summary>
	/// <param name="fun"></param>
	public static void Set_Button_Pause(UIEventListener.VoidEvent fun)
	{
		GetData().Set_Button_Pause(fun);
	}
	/// <summary>
	/// 设置当前得分
	/// </summary>
	/// <param name="val"></param>
	public static void Set_Score(int val)
	{
		GetData().Set_Score(val);
	}
	/// <summary>
	/// 设置"触碰屏幕开始游戏"的显示状态
	/// </summary>
	/// <param name="isDisplay"></param>
	public static void Set_TouchStart_Display(bool isDisplay)
	{
		GetData().Set_TouchStart_Display(isDisplay);
	}
	/// <summary>
	/// 设置"New!"的显示状态
	/// </summary>
	/// <param name="isDisplay"></param>
	public static void Set_NewRecord_Display(bool isDisplay)
	{
		GetData().Set_NewRecord_Display(isDisplay);
	}
	/// <summary>
	/// 设置中途得分
	/// </summary>
	/// <param name="val"></param>
	public static void Set_Point(int val, bool isAnime)
	{
		GetData().Set_Point(val, isAnime);
	}
	/// <summary>
	/// 设置获得道具的百分比
	/// </summary>
	/// <param name="val"></param>
	public static void Set_ItemCollection(float val)
	{
		GetData().Set_ItemCollection(val);
	}
	//暂停面板
	/// <summary>
	/// 设置暂停面板的显示状态
	/// </summary>
	/// <param name="isDisplay"></param>
	public static void Set_PauseDisplay(bool isDisplay)
	{
		GetData().Set_PauseDisplay(isDisplay);
	}
	/// <summary>
	/// 设置暂停面板-回到游戏的按钮效果
	/// </summary>
	/// <param name="fun"></param>
	public static void Set_PauseButton_Return(UIEventListener.VoidEvent fun)
	{
		GetData().Set_PauseButton_Return(fun);
	}
	/// <summary>
	/// 设置暂停面板-退出游戏的按钮效果
	/// </summary>
	/// <param name="fun"></param>
	public static void Set_PauseButton_Exit(UIEventListener.VoidEvent fun)
	{
		GetData().Set_PauseButton_Exit(fun);
	}
	//结算面板
	/// <summary>
	/// 设置结算面板的显示状态
	/// </summary>
	/// <param name="isDisplay"></param>
	public static void Set_GameOver_Display(bool isDisplay)
	{
		GetData().Set_GameOver_Display(isDisplay);
	}
	/// <summary>
	/// 设置结算面板-重新游戏的按钮效果
	/// </summary>
	/// <param name="fun"></param>
	public static void Set_GameOver_ButtonRestart(UIEventListener.VoidEvent fun)
	{
		GetData().Set_GameOver_ButtonRestart(fun);
	}
	/// <summary>
	/// 设置结算面板-退出游戏的按钮效果
	/// </summary>
	/// <param name="fun"></param>
	public static void Set_GameOver_ButtonExit(UIEventListener.VoidEvent fun)
	{
		GetData().Set_GameOver_ButtonExit(fun);
	}
	/// <summary>
	/// 设置结算面板的分数
	/// </summary>
	public static void Set_GameOver_Score(int val)
	{
		GetData().Set_GameOver_Score(val);
	}
	/// <summary>
	/// 设置结算面板的时间奖励分数
	/// </summary>
	public static void Set_GameOver_Mean(int val)
	{
		GetData().Set_GameOver_Mean(val);
	}
	/// <summary>
	/// 设置结算面板的最高分奖励分数
	/// </summary>
	public static void Set_GameOver_Best(int val)
	{
		GetData().Set_GameOver_Best(val);
	}
	/// <summary>
	/// 设置结算面板的获得的点数
	/// </summary>
	public static void Set_GameOver_Point(int val)
	{
		GetData().Set_GameOver_Point(val);
	}
	/// <summary>
	/// 设置结算面板的获得的道具数量
	/// </summary>
	public static void Set_GameOver_Item(int val)
	{
		GetData().Set_GameOver_Item(val);
	}
	/// <summary>
	/// 开启界面
	/// </summary>
	public static void Open()
	{
		GetData().Open();
	}
	/// <summary>
	/// 关闭界面
	/// </summary>
	public static void Close()
	{
		// Close runs on the old instance before the static references are cleared, so the next
		// GetData call creates a fresh screen.
		GetData().Close();
		Data = null;
		LastCreateUI = null;

		// Cleared first so nothing reads the destroyed instance while UI_Manager releases its own
		// reference.
		UI_Manager.getInstance().Destroy_Battle();
	}
	/// <summary>
	/// 隐藏界面
	/// </summary>
	public static void Hide()
	{
		GetData().Hide();
	}
}
