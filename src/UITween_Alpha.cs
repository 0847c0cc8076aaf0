/*
 * Fades the alpha of every UIWidget in TweenWidgetList from From to To, or back from To to From,
 * over Duration seconds after an optional Delay. A Play overload, PlayForward or PlayReverse
 * stores its settings. Then either Reset starts from the fixed ends or InitContinueData starts
 * from the current alpha, and PlayStart switches the component on and runs a first Update at once.
 * Update counts the delay and advances time, PlayAnime turns that time into an eased alpha, and
 * SetAnime writes it to the widgets. At the end the tween loops or switches itself off, may snap
 * back, and SendMessageEvent notifies the delegate, the single receiver and each listed receiver.
 */
using UnityEngine;
using System.Collections.Generic;

public class UITween_Alpha : MonoBehaviour{
	
	/// <summary>
	/// Easing applied to the normalised time before the curve or the linear blend; Linear leaves
	/// the time unchanged.
	/// </summary>
	public enum Method{
		Linear,
		BounceIn,
		BounceOut,
	}

	public bool UseAnimeCurve = false;
	/// <summary>
	/// Read only when UseAnimeCurve is set. It is sampled with the eased time from 0 to 1, and its
	/// output scales the blend between the start value and the target.
	/// </summary>
	public AnimationCurve AnimeCurve = new AnimationCurve(new Keyframe(0f,0f,0f,1f), new Keyframe(1f,1f,1f,0f));
	public float From = 0f;
	public float To = 1f;
	public float Duration = 1f;
	public float Delay = 0f;
	public int TweenGroup = 0;
	public bool Loop = false;
	public bool ResetWhenFinsh = false;
	/// <summary>
	/// Private and assigned only by two Play overloads; once set it stays set, so later plays also
	/// deactivate the widgets' GameObjects at the end.
	/// </summary>
	private bool DisableWhenFinsh = false;
	public bool IgnoreTimeScale = true;
	public Method method;
	public GameObject eventReceiver;
	public string callWhenFinished;
	/// <summary>
	/// Sent to eventReceiver's callback; when null, the tween's own GameObject is sent instead.
	/// </summary>
	[HideInInspector]
	public object parameter;

	public List<UIWidget> TweenWidgetList = new List<UIWidget>();
	private UIWidget Widget;
	/// <summary>
	/// Cached count refreshed by GetTweenListCount in Awake, OnEnable and PlayStart; widgets added
	/// to the list afterwards are not faded until one of those runs again.
	/// </summary>
	private int TweenWidgetListCount = 0;

	private List<UI_Struct_ButtonMessage> MessageList = new List<UI_Struct_ButtonMessage>();
	private int MessageListCount = 0;
	private UI_Struct_ButtonMessage Msg = new UI_Struct_ButtonMessage();
	public OnEventObject MessageEvent;
	public object MessagePar;
	
	private float time_delta = 0.016667f;
	private float delay_now = 0f;
	private float time_now = 0f;
	private float realtime = 0f;
	private float animetime = 0f;
	/// <summary>
	/// alpha is the value last written. alpha_Forward and alpha_Reverse are where a forward or a
	/// reverse run starts: Reset sets them to From and To, and InitContinueData sets both to alpha.
	/// </summary>
	private float alpha = 0f;
	private float alpha_Forward = 0f;
	private float alpha_Reverse = 0f;
	private bool Forward = true;

	/// <summary>
	/// Hands out the live list rather than a copy; assigning replaces it, and MessageListCount is
	/// refreshed on the next use.
	/// </summary>
	public List<UI_Struct_ButtonMessage> eventReceiverList{get{return MessageList;}set{MessageList = value;}}

	void Awake(){
		// Only Inspector values are clamped here. Play overloads do not clamp, but PlayStart turns
		// a negative Duration into zero, and a negative Delay is already met on the first Update.
		if (Delay < 0f){Delay = 0f;}
		if (Duration < 0f){Duration = 0f;}
		GetMessageListCount();
		GetTweenListCount();
		alpha = From;
		// Prepares a forward run from From and a reverse run from To before any Play call.
		Reset();
	}

	void OnEnable(){
		// this != null is Unity's overloaded check, false once the component is destroyed. With no
		// widgets there is nothing to fade, so the component is switched off.
		if(GetTweenListCount() <= 0){if(this != null){enabled = false;}}
	}

	int GetTweenListCount(){
		TweenWidgetListCount = TweenWidgetList.Count;
		return TweenWidgetListCount;
	}

	int GetMessageListCount(){
		MessageListCount = MessageList.Count;
		return MessageListCount;
	}

	public void AddEventReceiverList(GameObject fun_target,string fun_name,object fun_par){
		UI_Struct_ButtonMessage temp = new UI_Struct_ButtonMessage();
		temp.m_eventReceiver = fun_target;
		temp.m_callWhenFinished = fun_name;
		temp.m_par = fun_par;
		MessageList.Add(temp);
	}

	public void RemoveEventReceiverList(GameObject fun_target,string fun_name){
		int listcount = GetMessageListCount();
		if (listcount > 0){
			// Walks backwards so RemoveAt does not shift entries still to be checked; every entry
			// matching both receiver and method name is removed, duplicates included.
			for(int i=listcount-1; i >= 0; i--){
				if(MessageList[i].m_eventReceiver == fun_target){
					if(MessageList[i].m_callWhenFinished == fun_name){
						MessageList.RemoveAt(i);
					}
				}
			}
		}
	}

	public void ClearEventReceiverList()
	{
		MessageList.Clear();
	}

	/// <summary>
	/// Values passed to any overload overwrite the fields and stay for later plays. resetOnPlay
	/// chooses Reset, which runs between the fixed From and To, or InitContinueData, which starts
	/// from the alpha now shown.
	/// </summary>
	public void Play(bool isForward,bool resetOnPlay,float _duration,float _delay,GameObject _eventReceiver,string _callWhenFinished,object _parameter){
		Duration = _duration;
		Delay = _delay;
		eventReceiver = _eventReceiver;
		callWhenFinished = _callWhenFinished;
		parameter = _parameter;
		
		if (resetOnPlay){Reset();}
		else{
			InitContinueData();
		}
		PlayStart(isForward);
	}

	public void Play(bool isForward,bool resetOnPlay,float _duration,float _delay,GameObject _eventReceiver,string _callWhenFinished){
		Duration = _duration;
		Delay = _delay;
		eventReceiver = _eventReceiver;
		callWhenFinished = _callWhenFinished;
		
		if (resetOnPlay){Reset();}
		else{
			InitContinueData();
		}
		PlayStart(isForward);
	}

	public void Play(bool isForward,bool resetOnPlay,bool _DisableWhenFinsh,float _duration,float _delay){
		DisableWhenFinsh = _DisableWhenFinsh;
		Duration = _duration;
		Delay = _delay;
		
		if (resetOnPlay){Reset();}
		else{
			InitContinueData();
		}
		PlayStart(isForward);
	}

	public void Play(bool isForward,bool resetOnPlay,float _duration,float _delay){
		Duration = _duration;
		Delay = _delay;

		if (resetOnPlay){Reset();}
		else{
			InitContinueData();
		}
		PlayStart(isForward);
	}

	public void Play(bool isForward,bool resetOnPlay,GameObject _eventReceiver,string _callWhenFinished,object _parameter){
		eventReceiver = _eventReceiver;
		callWhenFinished = _callWhenFinished;
		parameter = _parameter;
		
		if (resetOnPlay){Reset();}
		else{
			InitContinueData();
		}
		PlayStart(isForward);
	}

	public void Play(bool isForward,bool resetOnPlay,GameObject _eventReceiver,string _callWhenFinished){
		eventReceiver = _eventReceiver;
		callWhenFinished = _callWhenFinished;
		
		if (resetOnPlay){Reset();}
		else{
			InitContinueData();
		}
		PlayStart(isForward);
	}

	public void Play(bool isForward,bool resetOnPlay,bool _DisableWhenFinsh){
		DisableWhenFinsh = _DisableWhenFinsh;
		if (resetOnPlay){Reset();}
		else{
			InitContinueData();
		}
		PlayStart(isForward);
	}

	public void Play(bool isForward,bool resetOnPlay){
		if (resetOnPlay){Reset();}
		else{
			InitContinueData();
		}
		PlayStart(isForward);
	}

	/// <summary>
	/// These three always continue from the current alpha and keep whatever Duration, Delay and
	/// receivers were stored last.
	/// </summary>
	public void Play(bool isForward){
		InitContinueData();
		PlayStart(isForward);
	}

	public void PlayForward(){
		InitContinueData();
		PlayStart(true);
	}
	
	public void PlayReverse(){
		InitContinueData();
		PlayStart(false);
	}
	
	public void Reset(){
		// With Duration zero, 1/Duration is float infinity; PlayAnime reads animetime only when
		// Duration is positive.
		animetime = 1/Duration;
		delay_now = 0f;
		time_now = 0f;
		
		alpha_Forward = From;
		alpha_Reverse = To;
	}

	private void InitContinueData()
	{
		// Both starts become the current alpha, so either direction moves on from the value now
		// shown.
		alpha_Forward = alpha;
		alpha_Reverse = alpha;
	}


	private void PlayStart(bool _Forward){
		Forward = _Forward;
		delay_now = 0f;
		time_now = 0f;
		animetime = 1/Duration;

		if(GetTweenListCount() > 0){
			// Zero duration: the direct Update call jumps to the end value and notifies once Delay
			// is met; with a positive Delay, Update stays on to count it.
			if(Duration <= 0f){
				if(this != null){enabled = Delay > 0f;}
				Duration = 0f;
				Update();
			}else{
				// Running Update right away applies the start value in the same frame and already
				// adds one frame's delta to time_now or delay_now.
				if(this != null){enabled = true;}
				Update();
			}
		}else{
			// With no widgets the run ends at once: nothing is faded, but the completion
			// notifications still go out.
			if(this != null){enabled = false;}
			if(DisableWhenFinsh){SetDisable();}
			SendMessageEvent();
		}
	}

	void Update(){
		// RealTime.deltaTime is used when IgnoreTimeScale is set; otherwise Time.deltaTime, which
		// follows Time.timeScale.
		if(IgnoreTimeScale){
			time_delta = RealTime.deltaTime;
		}else{
			time_delta = Time.deltaTime;
		}
		
		// The frame on which delay_now passes Delay only counts time; animation begins on the next
		// frame with time_now at zero.
		if (delay_now >= Delay){
			// Each frame samples at time_now before adding the delta. Example: Duration 1 and
			// frames of 0.4 sample at 0, 0.4 and 0.8; then time_now is 1.2, the else branch clamps
			// it to 1, and the last sample lands exactly on the end value.
			if(time_now < Duration){
				PlayAnime();
				time_now += time_delta;
			}else{
				time_now = Duration;
				PlayAnime();
				
				// Loop restarts through Reset, so each lap begins again at From (or at To in
				// reverse), the direction is kept, and the notifications below fire on every lap.
				if(Loop){Reset();}
				else{if(this != null){enabled = false;}if(DisableWhenFinsh){SetDisable();}}
				
				// Snaps back to the run's starting end after the final value has been written, so
				// the widgets show only the snapped value, and a later continued play starts from
				// it.
				if(ResetWhenFinsh){
					if(Forward){SetAnime(alpha = From);}
					else{SetAnime(alpha = To);}
				}
				
				SendMessageEvent();
			}
		}else{
			delay_now += time_delta;
		}
	}
	
	private void PlayAnime(){
		if(Forward){
			// animetime*time_now equals time_now/Duration, so both branches give a value from 0 to
			// 1, forced to 1 for zero Duration. Example: From 0, To 1, Duration 2, time_now 0.5,
			// forward after a reset gives realtime 0.25 and alpha 0.25.
			if(UseAnimeCurve){
				if(Duration <= 0f){realtime = 1f;}
				else{realtime = animetime*time_now;}
				
				if(method != Method.Linear){
					if(method == Method.BounceIn){
						realtime = BounceLogic(realtime);
					}else if(method == Method.BounceOut){
						// BounceOut mirrors the bounce as 1 - BounceLogic(1 - t), which still maps
						// 0 to 0 and 1 to 1.
						realtime = 1f - BounceLogic(1f-realtime);
					}
				}
				alpha = alpha_Forward + (To - alpha_Forward)*AnimeCurve.Evaluate(realtime);
			}else{
				if(Duration <= 0f){realtime = 1f;}
				else{realtime = time_now/Duration;}
				
				if(method != Method.Linear){
					if(method == Method.BounceIn){
						realtime = BounceLogic(realtime);
					}else if(method == Method.BounceOut){
						realtime = 1f - BounceLogic(1f-realtime);
					}
				}
				alpha = alpha_Forward + (To - alpha_Forward)*realtime;
			}
			alpha_Reverse = alpha;
			SetAnime(alpha);
		}else{
			if(UseAnimeCurve){
				if(Duration <= 0f){realtime = 1f;}
				else{realtime = animetime*time_now;}
				
				if(method != Method.Linear){
					if(method == Method.BounceIn){
						realtime = BounceLogic(realtime);
					}else if(method == Method.BounceOut){
						realtime = 1f - BounceLogic(1f-realtime);
					}
				}
				// Reverse moves from alpha_Reverse down toward From by the same eased fraction;
				// with alpha_Reverse 1, From 0 and realtime 0.25 it gives 0.75.
				alpha = alpha_Reverse - (alpha_Reverse - From)*AnimeCurve.Evaluate(realtime);
			}else{
				if(Duration <= 0f){realtime = 1f;}
				else{realtime = time_now/Duration;}
				
				if(method != Method.Linear){
					if(method == Method.BounceIn){
						realtime = BounceLogic(realtime);
					}else if(method == Method.BounceOut){
						realtime = 1f - BounceLogic(1f-realtime);
					}
				}
				alpha = alpha_Reverse - (alpha_Reverse - From)*realtime;
			}
			alpha_Forward = alpha;
			SetAnime(alpha);
		}
	}

	/// <summary>
	/// Piecewise parabola over four ranges of val, cut at 1, 2 and 2.5 over 2.75, running from 0 to
	/// 1. Val 0 gives 0. Val 1 falls in the last range: 1 - 2.625/2.75 is 1/22, squared times
	/// 7.5625 is 0.015625, and adding 0.984375 gives 1.
	/// </summary>
	private float BounceLogic(float val){
		if (val < (1 / 2.75f)){
			val = (7.5625f * val * val);
		}else if (val < (2 / 2.75f)){
			float _val = (7.5625f);
			float postFix = (val -=(1.5f / 2.75f));
			val = postFix;
			val = (_val * (postFix) * val + .75f);
		}else if (val < (2.5f / 2.75f)){
			float _val = (7.5625f);
			float postFix = (val -=(2.25f / 2.75f));
			val = postFix;
			val = (_val * (postFix) * val + .9375f);
		}else{
			float _val = (7.5625f);
			float postFix = (val -=(2.625f / 2.75f));
			val = postFix;
			val = (_val * (postFix) * val + 0.984375f);
		}
		return val;
	}
	
	private void SetAnime(float a){
		if(TweenWidgetListCount > 0){
			// Bounded by both the cached count and the live Count, so a list that has shrunk is
			// never indexed past its end; null entries are skipped.
			for(int i=0; i < TweenWidgetListCount && i < TweenWidgetList.Count; i++){
				Widget = TweenWidgetList[i];
				if(Widget != null){
					Widget.alpha = a;
				}
			}
		}
	}

	private void SetDisable(){
		// Deactivates each widget's GameObject over the same bounded range as SetAnime.
		if(TweenWidgetListCount > 0){
			for(int i=0; i < TweenWidgetListCount && i < TweenWidgetList.Count; i++){
				Widget = TweenWidgetList[i];
				if(Widget != null){
					Widget.gameObject.SetActive(false);
				}
			}
		}
	}
	
	/// <summary>
	/// Notifies in this order: the MessageEvent delegate with MessagePar, the single eventReceiver
	/// via SendMessage, then each listed receiver. DontRequireReceiver lets a receiver without the
	/// named method be passed over without an error.
	/// </summary>
	private void SendMessageEvent(){
		if(MessageEvent != null){
			MessageEvent(MessagePar);
		}
		if (eventReceiver != null && callWhenFinished != null){
			if(parameter == null){
				eventReceiver.SendMessage(callWhenFinished, gameObject, SendMessageOptions.DontRequireReceiver);
			}else{
				eventReceiver.SendMessage(callWhenFinished, parameter, SendMessageOptions.DontRequireReceiver);
			}
		}
		if(GetMessageListCount() > 0){
			// Walks a copy of the list, so a receiver may edit MessageList in its callback.
			UI_Struct_ButtonMessage[] msgs = MessageList.ToArray();
			for(int i=0;i < msgs.Length; i++){
				Msg = msgs[i];
				if (Msg.m_eventReceiver != null && Msg.m_callWhenFinished != null){
					Msg.m_eventReceiver.SendMessage(Msg.m_callWhenFinished, Msg.m_par, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}

}
