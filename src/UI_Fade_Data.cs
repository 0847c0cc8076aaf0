/*
 * Sits on the fade interface object and forwards fade-in and fade-out requests, with or without a
 * completion callback and parameter, to its UI_Fade_Update. Opening activates the object and
 * closing destroys it.
 */
using UnityEngine;

public class UI_Fade_Data : MonoBehaviour {
	//渐变布景
	public UI_Fade_Update Data;

	public void Set_FadeIn(float t)
	{
		this.Data.Set_FadeIn(t);
	}
	public void Set_FadeIn(float t, OnEventObject fun, object par)
	{
		this.Data.Set_FadeIn(t, fun, par);
	}
	public void Set_FadeOut(float t)
	{
		this.Data.Set_FadeOut(t);
	}
	public void Set_FadeOut(float t, OnEventObject fun, object par)
	{
		this.Data.Set_FadeOut(t, fun, par);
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
