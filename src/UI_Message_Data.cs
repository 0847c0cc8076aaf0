/*
 * Sits on the message interface object and forwards opening and closing of the OK/Cancel dialog to
 * UI_Message_Update. Open activates the object and Close destroys it.
 */
using UnityEngine;

public class UI_Message_Data : MonoBehaviour {
	public UI_Message_Update Data;

	public void Open_OKCANCEL(string text, UIEventListener.ObjectEvent fun_ok, object par_ok, UIEventListener.ObjectEvent fun_cancel, object par_cancel)
	{
		this.Data.Open_OKCANCEL(text, fun_ok, par_ok, fun_cancel, par_cancel);
	}
	public void Close_OKCANCEL(OnEventObject fun, object par)
	{
		this.Data.Close_OKCANCEL(fun, par);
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
		GameObject.Destroy(this.gameObject);
	}
}
