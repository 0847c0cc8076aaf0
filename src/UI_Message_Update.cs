/*
 * Shows and hides the OK/Cancel dialog. Opening sets the text and both button handlers with their
 * parameters, replays the fade and scale tweens, activates the panel and plays a sound at the
 * panel's position. Closing plays both tweens backwards and hands the caller's callback and
 * parameter to the fade tween.
 */
using UnityEngine;

public class UI_Message_Update : MonoBehaviour {
	//OK && Cancel
	public GameObject OKCANCEL;
	public Transform OKCANCEL_trans;
	public UILabel OKCANCEL_label;
	public UIEventListener OKCANCEL_button_ok;
	public UIEventListener OKCANCEL_button_cancel;
	public UITween_Scale OKCANCEL_tw_scale;
	public UITween_AlphaPanel OKCANCEL_tw_alphapanel;
	public AudioClip OKCANCEL_sound;

	public void Open_OKCANCEL(string text, UIEventListener.ObjectEvent fun_ok, object par_ok, UIEventListener.ObjectEvent fun_cancel, object par_cancel)
	{
		this.OKCANCEL_label.text = text;
		this.OKCANCEL_button_ok.onClickObjectEvent = fun_ok;
		this.OKCANCEL_button_ok.parameter = par_ok;
		this.OKCANCEL_button_cancel.onClickObjectEvent = fun_cancel;
		this.OKCANCEL_button_cancel.parameter = par_cancel;

		// Clearing the callback and parameter keeps those set by a previous Close_OKCANCEL from
		// being carried into this opening.
		this.OKCANCEL_tw_alphapanel.MessageEvent = null;
		this.OKCANCEL_tw_alphapanel.MessagePar = null;
		this.OKCANCEL_tw_alphapanel.Play(true, true);
		this.OKCANCEL_tw_scale.Play(true, true);

		this.OKCANCEL.SetActive(true);
		AudioSource.PlayClipAtPoint(this.OKCANCEL_sound, this.OKCANCEL_trans.position);
	}
	public void Close_OKCANCEL(OnEventObject fun, object par)
	{
		this.OKCANCEL_tw_alphapanel.MessageEvent = fun;
		this.OKCANCEL_tw_alphapanel.MessagePar = par;
		// The string must match Disable_OKCANCEL, the only place in this class that deactivates
		// the panel.
		this.OKCANCEL_tw_alphapanel.Play(false, false, this.gameObject, "Disable_OKCANCEL");
		this.OKCANCEL_tw_scale.Play(false, false);
	}

	void Disable_OKCANCEL()
	{
		this.OKCANCEL.SetActive(false);
	}
}
