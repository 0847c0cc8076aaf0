/*
 * Runs the battle screen's widgets. It binds press and click handlers to the listeners, writes
 * score, point and item text into labels, and shows or hides the start hint, the "New!" badge, the
 * pause panel and the game-over panel with their tweens and sounds. Every public method works
 * through serialized references assigned on the component, so each setter only works once those
 * fields are filled. Label text that needs a prefix is built in one shared StringBuilder, which
 * each such method empties before use.
 */
using UnityEngine;
using System.Text;

//Battle界面

public class UI_Battle_Update : MonoBehaviour {
	//按键
	public UIEventListener EventListener;
	public UIEventListener Button_Pause;
	public UIEventListener Button_Exit;

	//获得道具的百分比
	public UILabel Label_Item;
	//游戏过程分数
	public UILabel Label_Point;
	/// <summary>
	/// Counting tween for the point label; its To holds the last value given to Set_Point, which
	/// becomes the start of the next count.
	/// </summary>
	public UITween_LabelCount Label_Point_Tw;
	//游戏分数
	public UILabel Label_Score;
	/// <summary>
	/// 触碰屏幕开始游戏
	/// </summary>
	public UILabel Label_TouchStart;
	/// <summary>
	/// "New!"
	/// </summary>
	public GameObject Label_New;
	/// <summary>
	/// These tweens and the sound are replayed from their start each time the "New!" badge is
	/// shown.
	/// </summary>
	public UITween_Scale Label_New_tw_scale;
	public UITween_Rotate Label_New_tw_rotate;
	public AudioSource Label_New_sound;
	
	//暂停 界面
	public GameObject Pause;
	/// <summary>
	/// Played only when the pause panel is shown, never when it is hidden.
	/// </summary>
	public AudioSource Pause_Sound;
	public UIEventListener Pause_ButtonReturn;
	public UIEventListener Pause_ButtonExit;
	
	//结算 界面
	public GameObject GameOver;
	/// <summary>
	/// Started only when the game-over panel is shown; hiding the panel does not play it.
	/// </summary>
	public UITween_AlphaPanel GameOver_tw;
	public UIEventListener GameOver_Button_Restart;
	public UIEventListener GameOver_Button_Exit;
	/// <summary>
	/// Bound to Screenshot in Awake rather than through a setter, so no caller can replace its
	/// handler.
	/// </summary>
	public UIEventListener GameOver_Button_Camera;
	public UILabel GameOver_label_score;
	public UILabel GameOver_label_mean;
	public UILabel GameOver_label_best;
	public UILabel GameOver_label_point;
	public UILabel GameOver_label_item;

	//拓展存储
	System.Text.StringBuilder Text = new System.Text.StringBuilder();
	

	void Awake () {
		// Wires the camera button as the component wakes, before any setter can run.
		this.GameOver_Button_Camera.onClick = this.Screenshot;
	}

	void Screenshot(GameObject go)
	{
		GameDataManager.getInstance().CaptureScreenshot();
	}

	/// <summary>
	/// 设置感应屏幕按下的事件（在屏幕任意地点点击都可发送事件）
	/// </summary>
	public void Set_PressScreenEvent(UIEventListener.VoidEvent fun)
	{
		// Uses the press event, while the pause-panel and game-over buttons use click events;
		// assigning replaces any previous handler instead of adding to it.
		this.EventListener.onPressVoidEvent = fun;
	}

	/// <summary>
	/// 设置结束游戏的按钮
	/// </summary>
	public void Set_Button_Exit(UIEventListener.VoidEvent fun)
	{
		this.Button_Exit.onPressVoidEvent = fun;
	}
	/// <summary>
	/// 设置暂停游戏的按钮效果
	/// </summary>
	public void Set_Button_Pause(UIEventListener.VoidEvent fun)
	{
		this.Button_Pause.onPressVoidEvent = fun;
	}

	/// <summary>
	/// 设置当前得分
	/// </summary>
	public void Set_Score(int val)
	{
		this.Label_Score.text = val.ToString();
	}
	/// <summary>
	/// 设置"触碰屏幕开始游戏"的显示状态
	/// </summary>
	public void Set_TouchStart_Display(bool isDisplay)
	{
		UI_Manager.SetActive(this.Label_TouchStart.gameObject, isDisplay);
	}
	/// <summary>
	/// 设置"New!"的显示状态
	/// </summary>
	public void Set_NewRecord_Display(bool isDisplay)
	{
		// Showing restarts both tweens before activating the badge, so the animation begins from
		// its start each time; hiding only deactivates the badge and leaves the tweens alone.
		if(isDisplay)
		{
			this.Label_New_tw_scale.Play(true, true);
			this.Label_New_tw_rotate.Play(true, true);
			this.Label_New.SetActive(true);
			this.Label_New_sound.Play();
		}
		else
		{
			this.Label_New.SetActive(false);
		}
	}

	/// <summary>
	/// 设置中途得分
	/// </summary>
	public void Set_Point(int val, bool isAnime)
	{
		// Shifts the tween window so the previous target becomes the new start: with To at 5,
		// Set_Point(12, true) counts from 5 to 12 over 1 second.
		this.Label_Point_Tw.From = this.Label_Point_Tw.To;
		this.Label_Point_Tw.To = val;
		if(isAnime)
		{
			float duration = 0f;
			// Values under 10 land at once; 10 and above count up over 1 second.
			if(val >= 10)
			{
				duration = 1f;
			}
			this.Label_Point_Tw.Play(true, true, duration, 0f);
		}
		else
		{
			// The direct path writes the label at once, but From and To were already updated
			// above, so the next animated call counts up from this value; for example 7 gives
			// "Point 7".
			this.Text.Length = 0;
			this.Label_Point.text = this.Text.Append("Point ").Append(val).ToString();
		}
	}

	/// <summary>
	/// 设置获得道具的百分比
	/// </summary>
	public void Set_ItemCollection(float val)
	{
		this.Text.Length = 0;
		// val is a 0 to 1 fraction: 0.4567 becomes 45.67 and is formatted with one decimal, giving
		// "Item 45.7%".
		this.Label_Item.text = this.Text.Append("Item ").Append((val*100).ToString("f1")).Append("%").ToString();
	}
	
	//暂停面板
	/// <summary>
	/// 设置暂停面板的显示状态
	/// </summary>
	public void Set_PauseDisplay(bool isDisplay)
	{
		this.Pause.SetActive(isDisplay);

		if(isDisplay)
		{
			this.Pause_Sound.Play();
		}
	}
	/// <summary>
	/// 设置暂停面板-回到游戏的按钮效果
	/// </summary>
	/// <param name="fun"></param>
	public void Set_PauseButton_Return(UIEventListener.VoidEvent fun)
	{
		this.Pause_ButtonReturn.onClickVoidEvent = fun;
	}
	/// <summary>
	/// 设置暂停面板-退出游戏的按钮效果
	/// </summary>
	/// <param name="fun"></param>
	public void Set_PauseButton_Exit(UIEventListener.VoidEvent fun)
	{
		this.Pause_ButtonExit.onClickVoidEvent = fun;
	}
	
	//结算面板
	/// <summary>
	/// 设置结算面板的显示状态
	/// </summary>
	public void Set_GameOver_Display(bool isDisplay)
	{
		if(isDisplay)
		{
			// The fade tween starts before the panel is activated; in both directions the "New!"
			// badge is hidden, and the running score label is visible only while the panel is not.
			this.GameOver_tw.Play(true, true);
		}
		this.GameOver.SetActive(isDisplay);
		this.Set_NewRecord_Display(false);
		this.Label_Score.gameObject.SetActive(!isDisplay);
	}
	/// <summary>
	/// 设置结算面板-重新游戏的按钮效果
	/// </summary>
	public void Set_GameOver_ButtonRestart(UIEventListener.VoidEvent fun)
	{
		this.GameOver_Button_Restart.onClickVoidEvent = fun;
	}
	/// <summary>
	/// 设置结算面板-退出游戏的按钮效果
	/// </summary>
	public void Set_GameOver_ButtonExit(UIEventListener.VoidEvent fun)
	{
		this.GameOver_Button_Exit.onClickVoidEvent = fun;
	}
	/// <summary>
	/// 设置结算面板的分数
	/// </summary>
	public void Set_GameOver_Score(int val)
	{
		this.GameOver_label_score.text = val.ToString();
	}
	/// <summary>
	/// 设置结算面板的时间奖励分数
	/// </summary>
	public void Set_GameOver_Mean(int val)
	{
		this.GameOver_label_mean.text = val.ToString();
	}
	/// <summary>
	/// 设置结算面板的最高分奖励分数
	/// </summary>
	public void Set_GameOver_Best(int val)
	{
		this.GameOver_label_best.text = val.ToString();
	}
	/// <summary>
	/// 设置结算面板的获得的点数
	/// </summary>
	public void Set_GameOver_Point(int val)
	{
		this.Text.Length = 0;
		// The shared builder is emptied first; 30 gives "Point +30".
		this.GameOver_label_point.text = this.Text.Append("Point +").Append(val).ToString();
	}	
	/// <summary>
	/// 设置结算面板的获得的道具数量
	/// </summary>
	public void Set_GameOver_Item(int val)
	{
		this.Text.Length = 0;
		// Same pattern as the point label; 4 gives "Item +4".
		this.GameOver_label_item.text = this.Text.Append("Item +").Append(val).ToString();
	}
}
