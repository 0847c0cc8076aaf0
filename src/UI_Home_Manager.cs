/*
 * Static entry point to the home interface. Each call goes through GetData, which calls
 * UI_Manager.Create_Home when the remembered object is null and then returns the UI_Home_Data
 * stored by InitData. Unity's null comparison is also true for a destroyed object, so a home
 * interface destroyed elsewhere leads to a new creation instead of use of a stale reference.
 * InitData is the only place that sets Data, so the result is valid only if the creation step ends
 * in a call to InitData with the new object.
 */
using UnityEngine;

public class UI_Home_Manager : MonoBehaviour {
	static UI_Home_Data Data;

	//存储最后创建的界面，为了防止误以为界面没被销毁而继续使用而此时界面引用丢失的情况，在每次读取界面前判断界面是否一致
	static GameObject LastCreateUI = null;
	
	/// <summary>
	/// Every public method depends on this, so calling any setter while no home interface exists
	/// creates one as a side effect.
	/// </summary>
	static UI_Home_Data GetData()
	{
		if(LastCreateUI == null)
		{
			UI_Manager.getInstance().Create_Home();
		}
		
		return Data;
	}

	/// <summary>
	/// 初始化界面数据
	/// </summary>
	/// <param name="go"></param>
	public static void InitData(GameObject go)
	{
		// A null object is ignored and the earlier references are kept.
		if(go != null)
		{
			Data = go.GetComponent<UI_Home_Data>();
			
			LastCreateUI = go;
		}
	}

	//Menu
	public static void Set_MenuButton_Play(UIEventListener.VoidEvent fun)
	{
		GetData().Set_MenuButton_Play(fun);
	}
	public static void Set_MenuButton_Shop(UIEventListener.VoidEvent fun)
	{
		GetData().Set_MenuButton_Shop(fun);
	}
	public static void Set_MenuButton_Item(UIEventListener.VoidEvent fun)
	{
		GetData().Set_MenuButton_Item(fun);
	}
	public static void Set_MenuButton_Record(UIEventListener.VoidEvent fun)
	{
		GetData().Set_MenuButton_Record(fun);
	}
	//Play
	public static void Set_Play_Button_Start(UIEventListener.VoidEvent fun)
	{
		GetData().Set_Play_Button_Start(fun);
	}
	public static void Set_Play_Score(int val)
	{
		GetData().Set_Play_Score(val);
	}
	public static void Set_Play_Point(int val)
	{
		GetData().Set_Play_Point(val);
	}
	public static void Set_Play_Item(float val)
	{
		GetData().Set_Play_Item(val);
	}
	//Record
	public static void Set_Record_HighestScore(int val)
	{
		GetData().Set_Record_HighestScore(val);
	}
	public static void Set_Record_Point(int val)
	{
		GetData().Set_Record_Point(val);
	}
	public static void Set_Record_PointTotal(int val)
	{
		GetData().Set_Record_PointTotal(val);
	}
	public static void Set_Record_Mean(float val)
	{
		GetData().Set_Record_Mean(val);
	}
	public static void Set_Record_Touch(int val)
	{
		GetData().Set_Record_Touch(val);
	}
	public static void Set_Record_Play(int val)
	{
		GetData().Set_Record_Play(val);
	}
	public static void Set_Record_Item(float val)
	{
		GetData().Set_Record_Item(val);
	}
	public static void Set_Record_Badges(float val)
	{
		GetData().Set_Record_Badges(val);
	}
	public static void Set_Record_GameTime(int sec)
	{
		GetData().Set_Record_GameTime(sec);
	}
	//Shop
	public static void Set_Shop_UpdateData()
	{
		GetData().Set_Shop_UpdateData();
	}
	public static void Set_Shop_Button(int index, UIEventListener.ObjectEvent fun, object par)
	{
		GetData().Set_Shop_Button(index, fun, par);
	}
	//Item
	public static void Set_Item_InitData()
	{
		GetData().Set_Item_InitData();
	}

	/// <summary>
	/// 切换界面
	/// </summary>
	public static void SwitchPage(UI_Home_Update.enum_Page PageType)
	{
		GetData().SwitchPage(PageType);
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
		// GetData runs first, so closing with no interface present would create one before
		// destroying it; clearing both statics makes the next call create a fresh interface.
		GetData().Close();
		Data = null;
		LastCreateUI = null;
		
		UI_Manager.getInstance().Destroy_Home();
	}
	/// <summary>
	/// 隐藏界面
	/// </summary>
	public static void Hide()
	{
		// The statics still point at the hidden object, so later calls reuse it rather than
		// creating another.
		GetData().Hide();
	}
}
