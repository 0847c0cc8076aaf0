/*
 * Static entry point to the message interface. GetData asks UI_Manager to create it when the
 * remembered object is null or destroyed, then returns the UI_Message_Data stored by InitData.
 * Close clears both statics after destroying the object, so the next call creates a new interface.
 */
using UnityEngine;

public class UI_Message_Manager : MonoBehaviour {
	static UI_Message_Data Data;
	
	//存储最后创建的界面，为了防止误以为界面没被销毁而继续使用而此时界面引用丢失的情况，在每次读取界面前判断界面是否一致
	static GameObject LastCreateUI = null;
	
	static UI_Message_Data GetData()
	{
		if(LastCreateUI == null)
		{
			UI_Manager.getInstance().Create_Message();
		}
		
		return Data;
	}

	/// <summary>
	/// 初始化界面数据
	/// </summary>
	public static void InitData(GameObject go)
	{
		if(go != null)
		{
			Data = go.GetComponent<UI_Message_Data>();
			
			LastCreateUI = go;
		}
	}

	public static void Open_OKCANCEL(string text, UIEventListener.ObjectEvent fun_ok, object par_ok, UIEventListener.ObjectEvent fun_cancel, object par_cancel)
	{
		GetData().Open_OKCANCEL(text, fun_ok, par_ok, fun_cancel, par_cancel);
	}
	public static void Close_OKCANCEL(OnEventObject fun, object par)
	{
		GetData().Close_OKCANCEL(fun, par);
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
		// GetData runs first, so closing with no interface present creates one before destroying
		// it.
		GetData().Close();
		Data = null;
		LastCreateUI = null;
		
		UI_Manager.getInstance().Destroy_Message();
	}
}
