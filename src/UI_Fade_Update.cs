/*
 * Fades an overlay with an alpha tween and switches a box collider that stops input from reaching
 * the interface behind it. Fading in turns the collider on, and only DisabledWhenFadeOut, named in
 * the fade-out calls, turns it off again.
 */
using UnityEngine;

//渐变布景
public class UI_Fade_Update : MonoBehaviour {
	//渐变效果
	public UITween_Alpha Tw_Alpha;
	//防止界面渐变期间按键穿透到后面界面
	public BoxCollider ColliderBox;

	public void Set_FadeIn(float t)
	{
		this.ColliderBox.enabled = true;
		// Clearing the callback keeps one set by an earlier call from being carried into this
		// fade.
		this.Tw_Alpha.MessageEvent = null;
		this.Tw_Alpha.Play(true, false, t, 0, null, null);
	}
	public void Set_FadeIn(float t, OnEventObject fun, object par)
	{
		this.ColliderBox.enabled = true;
		this.Tw_Alpha.MessageEvent = fun;
		this.Tw_Alpha.MessagePar = par;
		this.Tw_Alpha.Play(true, false, t, 0, null, null);
	}

	public void Set_FadeOut(float t)
	{
		this.Tw_Alpha.MessageEvent = null;
		// The string must match the DisabledWhenFadeOut method name below.
		this.Tw_Alpha.Play(false, false, t, 0, this.gameObject, "DisabledWhenFadeOut");
	}
	public void Set_FadeOut(float t, OnEventObject fun, object par)
	{
		this.Tw_Alpha.MessageEvent = fun;
		this.Tw_Alpha.MessagePar = par;
		this.Tw_Alpha.Play(false, false, t, 0, this.gameObject, "DisabledWhenFadeOut");
	}

	void DisabledWhenFadeOut()
	{
		this.ColliderBox.enabled = false;
	}
}
