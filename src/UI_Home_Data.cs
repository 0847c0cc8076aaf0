/*
 * Sits on the home interface object and forwards every menu, Play, Record, Shop and Item call
 * unchanged to its UI_Home_Update. It adds only the interface's lifecycle: Open and Hide toggle
 * the object's active state through UI_Manager.SetActive, and Close destroys the object.
 * UI_Home_Manager finds this component with GetComponent, so it must be on the same object that is
 * passed to InitData.
 */
using UnityEngine;

public class UI_Home_Data : MonoBehaviour {
	public	UI_Home_Update Data;

	//menu
	public void Set_MenuButton_Play(UIEventListener.VoidEvent fun)
	{
		Data.Set_MenuButton_Play(fun);
	}
	public void Set_MenuButton_Shop(UIEventListener.VoidEvent fun)
	{
		Data.Set_MenuButton_Shop(fun);
	}
	public void Set_MenuButton_Item(UIEventListener.VoidEvent fun)
	{
		Data.Set_MenuButton_Item(fun);
	}
	public void  Set_MenuButton_Record(UIEventListener.VoidEvent fun)
	{
		Data.Set_MenuButton_Record(fun);
	}
	//Play
	public void Set_Play_Button_Start(UIEventListener.VoidEvent fun)
	{
		Data.Set_Play_Button_Start(fun);
	}
	public void Set_Play_Score(int val)
	{
		Data.Set_Play_Score(val);
	}
	public void Set_Play_Point(int val)
	{
		Data.Set_Play_Point(val);
	}
	public void Set_Play_Item(float val)
	{
		Data.Set_Play_Item(val);
	}
	//Record
	public void Set_Record_HighestScore(int val)
	{
		Data.Set_Record_HighestScore(val);
	}
	public void Set_Record_Point(int val)
	{
		Data.Set_Record_Point(val);
	}
	public void Set_Record_PointTotal(int val)
	{
		Data.Set_Record_PointTotal(val);
	}
	public void Set_Record_Mean(float val)
	{
		Data.Set_Record_Mean(val);
	}
	public void Set_Record_Touch(int val)
	{
		Data.Set_Record_Touch(val);
	}
	public void Set_Record_Play(int val)
	{
		Data.Set_Record_Play(val);
	}
	public void Set_Record_Item(float val)
	{
		Data.Set_Record_Item(val);
	}
	public void Set_Record_Badges(float val)
	{
		Data.Set_Record_Badges(val);
	}
	public void Set_Record_GameTime(int sec)
	{
		Data.Set_Record_GameTime(sec);
	}
	//Shop
	public void Set_Shop_UpdateData()
	{
		Data.Set_Shop_UpdateData();
	}
	/// <summary>
	/// index is compared with each shop slot's badge value; it is not a position in the slot list.
	/// </summary>
	public void Set_Shop_Button(int index, UIEventListener.ObjectEvent fun, object par)
	{
		Data.Set_Shop_Button(index, fun, par);
	}
	//Item
	public void Set_Item_InitData()
	{
		Data.Set_Item_InitData();
	}

	/// <summary>
	/// 切换界面
	/// </summary>
	public void SwitchPage(UI_Home_Update.enum_Page PageType)
	{
		Data.SwitchPage(PageType);
	}

	/// <summary>
	/// 载入界面
	/// </summary>
	public void Open()
	{
		UI_Manager.SetActive(this.gameObject, true);
	}
	/// <summary>
	/// 关闭界面
	/// </summary>
	public void Close()
	{
		// After this the component is gone, which is why UI_Home_Manager clears its static
		// references right after calling it.
		GameObject.Destroy(this.gameObject);
	}
	/// <summary>
	/// 隐藏界面
	/// </summary>
	public void Hide()
	{
		// Only deactivates, so the object and its state survive, and UI_Home_Manager keeps reusing
		// it rather than creating a new one.
		UI_Manager.SetActive(this.gameObject, false);
	}
}
