/*
 * Static entry point to the fade interface. GetData asks UI_Manager to create the interface when
 * the remembered object is null, which Unity's comparison also reports for a destroyed object, and
 * then returns the UI_Fade_Data that InitData last stored.
 */
using UnityEngine;

public class UI_Fade_Manager : MonoBehaviour {
	static UI_Fade_Data Data;

	//存储最后创建的界面，为了防止误以为界面没被销毁而继续使用而此时界面引用丢失的情况，在每次读取界面前判断界面是否一致
	static GameObject LastCreateUI = null;

	static UI_Fade_Data GetData()
	{
		if(LastCreateUI == null)
		{
			UI_Manager.getInstance().Create_Fade();
		}

		return Data;
	}

	/// <summary>
	/// 初始化界面数据
	/// </summary>
	/// <param name="go"></param>
	public static void InitData(GameObject go)
	{
		if(go != null)
		{
			Data = go.GetComponent<UI_Fade_Data>();

			LastCreateUI = go;
		}
	}

	//渐变
	public static void Set_FadeIn(float t)
	{
		GetData().Set_FadeIn(t);
	}
	public static void Set_FadeIn(float t, OnEventObject fun, object par)
	{
		GetData().Set_FadeIn(t, fun, par);
	}
	public static void Set_FadeOut(float t)
	{
		GetData().Set_FadeOut(t);
	}
	public static void Set_FadeOut(float t, OnEventObject fun, object par)
	{
		GetData().Set_FadeOut(t, fun, par);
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
		// Unlike the other calls, Close does nothing when no interface exists, so closing never
		// creates one just to destroy it.
		if(LastCreateUI != null)
		{
			GetData().Close();
			Data = null;
			LastCreateUI = null;
			
			UI_Manager.getInstance().Destroy_Fade();
		}
	}
}
