/*
 * Each Set_*_Show call writes its label, hooks a close callback onto a tween's MessageEvent, plays
 * its tweens and shows its object. Achieve_Close and TipsGet_Close hide that object again.
 */
using UnityEngine;

public class UI_Tips_Update : MonoBehaviour
{
// -- Property ----------------------------------------------------------------
	public GameObject Achieve;
	public UITween_Position Achieve_tw;
	public UILabel Achieve_label;

	public GameObject Tips_Get;
	public UILabel Tips_Get_label;
	public UITween_Position Tips_Get_tw_position;
	public UITween_Alpha Tips_Get_tw_alpha;

// -- Method ------------------------------------------------------------------
	public void Set_Achieve_Show(string str)
	{
		Achieve_label.text = str;
		Achieve_tw.MessageEvent = Achieve_Close;
		Achieve_tw.Play(true,true);
		Achieve.SetActive(true);
	}
	private void Achieve_Close(object go)
	{
		Achieve.SetActive(false);
	}
	public void Set_TipsGet_Show(string str)
	{
		Tips_Get_label.text = str;
		// Only the alpha tween carries the close callback; the position tween plays alongside it
		// without one.
		Tips_Get_tw_alpha.MessageEvent = TipsGet_Close;
		Tips_Get_tw_alpha.Play(true,true);
		Tips_Get_tw_position.Play(true,true);
		Tips_Get.SetActive(true);
	}
	private void TipsGet_Close(object go)
	{
		Tips_Get.SetActive(false);
	}

}
