/*
 * Fades the alpha of every UIPanel in TweenPanelList between From and To over Duration seconds,
 * after an optional Delay. Play overloads and PlayForward/PlayReverse store settings and pick a
 * start: the fixed ends through Reset, or the current alpha through InitContinueData. PlayStart
 * then switches the component on and runs one Update immediately. Each Update counts the delay,
 * advances time, and has PlayAnime compute an eased alpha that SetAnime writes to the panels. At
 * the end the tween loops or stops, may snap back to its start, and SendMessageEvent notifies the
 * delegate, the single receiver and each listed receiver.
 */
using UnityEngine;
using System.Collections.Generic;

public class UITween_AlphaPanel : MonoBehaviour{
	
	/// <summary>
	/// Easing applied to the normalised time; Linear passes it through unchanged.
	/// </summary>
	public enum Method{
		Linear,
		BounceIn,
		BounceOut,
	}
	
	public bool UseAnimeCurve = false;
	/// <summary>
	/// Sampled only when UseAnimeCurve is set, with the eased time from 0 to 1; its output scales
	/// the blend between the start value and the target.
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
	/// Set only by the two Play overloads that take it and kept afterwards, so later plays also
	/// deactivate the panels' GameObjects when they finish.
	/// </summary>
	private bool DisableWhenFinsh = false;
	public bool IgnoreTimeScale = true;
	public Method method;
	public GameObject eventReceiver;
	public string callWhenFinished;
	/// <summary>
	/// Sent to eventReceiver's callback; when null, this tween's GameObject is sent in its place.
	/// </summary>
	[HideInInspector]
	public object parameter;

	public List<UIPanel> TweenPanelList = new List<UIPanel>();
	private UIPanel Panel;
	/// <summary>
	/// Refreshed from TweenPanelList in Awake, OnEnable and PlayStart; panels added later are not
	/// faded until one of those runs again.
	/// </summary>
	private int TweenPanelListCount = 0;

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
	/// alpha holds the value last written; alpha_Forward and alpha_Reverse hold the start of a
	/// forward or reverse run, set to From and To by Reset or both to alpha by InitContinueData.
	/// </summary>
	private float alpha = 0f;
	private float alpha_Forward = 0f;
	private float alpha_Reverse = 0f;
	private bool Forward = true;
	
	/// <summary>
	/// Exposes the live list, not a copy; a new list assigned here is counted again on next use.
	/// </summary>
	public List<UI_Struct_ButtonMessage> eventReceiverList{get{return MessageList;}set{MessageList = value;}}
	
	void Awake(){
		// Clamps only Inspector values. Play overloads pass theirs through, but PlayStart turns a
		// negative Duration into zero, and a negative Delay counts as met at once.
		if (Delay < 0f){Delay = 0f;}
		if (Duration < 0f){Duration = 0f;}
		GetMessageListCount();
		GetTweenListCount();
		alpha = From;
		Reset();
	}
	
	void OnEnable(){
		// Unity's overloaded this != null is false once the component is destroyed; with no panels
		// the component turns itself off.
		if(GetTweenListCount() <= 0){if(this != null){enabled = false;}}
	}
	
	int GetTweenListCount(){
		TweenPanelListCount = TweenPanelList.Count;
		return TweenPanelListCount;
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
			// Iterates from the end so RemoveAt leaves unvisited entries in place; all entries
			// with both the same receiver and the same method name go, duplicates included.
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
	/// Arguments overwrite the fields and persist for later plays; resetOnPlay selects Reset, which
	/// uses the fixed From and To, or InitContinueData, which continues from the current alpha.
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
	/// These always continue from the current alpha with the last stored Duration, Delay and
	/// receivers.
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
		// A zero Duration makes 1/Duration float infinity; PlayAnime uses animetime only when
		// Duration is positive.
		animetime = 1/Duration;
		delay_now = 0f;
		time_now = 0f;
		
		alpha_Forward = From;
		alpha_Reverse = To;
	}
	
	private void InitContinueData()
	{
		// Setting both starts to the current alpha lets a run in either direction carry on from
		// the value on screen.
		alpha_Forward = alpha;
		alpha_Reverse = alpha;
	}
	
	
	private void PlayStart(bool _Forward){
		Forward = _Forward;
		delay_now = 0f;
		time_now = 0f;
		animetime = 1/Duration;
		
		if(GetTweenListCount() > 0){
			// Zero duration: the direct call applies the end value and notifies once Delay is met;
			// with a positive Delay, Update stays on to count it.
			if(Duration <= 0f){
				if(this != null){enabled = Delay > 0f;}
				Duration = 0f;
				Update();
			}else{
				if(this != null){enabled = true;}
				// The direct Update applies the start value in the same frame and already adds one
				// frame's delta.
				Update();
			}
		}else{
			// No panels means immediate completion: no fade, but the notifications are still sent.
			if(this != null){enabled = false;}
			if(DisableWhenFinsh){SetDisable();}
			SendMessageEvent();
		}
	}
	
	void Update(){
		// RealTime.deltaTime keeps the fade independent of Time.timeScale; Time.deltaTime follows
		// it.
		if(IgnoreTimeScale){
			time_delta = RealTime.deltaTime;
		}else{
			time_delta = Time.deltaTime;
		}
		
		// While the delay runs, frames only count; the frame that passes Delay does not animate,
		// and the next one starts at time_now zero.
		if (delay_now >= Delay){
			// The sample uses time_now before the delta is added. Example: Duration 0.5 with
			// frames of 0.2 samples at 0, 0.2 and 0.4; time_now then reaches 0.6, is clamped to
			// 0.5, and the final sample hits the end value exactly.
			if(time_now < Duration){
				PlayAnime();
				time_now += time_delta;
			}else{
				time_now = Duration;
				PlayAnime();
				
				// A looping run restarts via Reset in the same direction and notifies on every
				// lap.
				if(Loop){Reset();}
				else{if(this != null){enabled = false;}if(DisableWhenFinsh){SetDisable();}}
				
				// Overwrites the final value with the run's starting end in the same frame; alpha
				// is updated too, so a continued play starts from there.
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
			if(UseAnimeCurve){
				// animetime*time_now is the same fraction as time_now/Duration, from 0 to 1, and
				// it is forced to 1 when Duration is zero. Example: Duration 4, time_now 1 gives
				// 0.25; from 0 toward 1 that is alpha 0.25.
				if(Duration <= 0f){realtime = 1f;}
				else{realtime = animetime*time_now;}
				
				if(method != Method.Linear){
					if(method == Method.BounceIn){
						realtime = BounceLogic(realtime);
					}else if(method == Method.BounceOut){
						// Mirrored bounce, 1 - BounceLogic(1 - t), keeping 0 at 0 and 1 at 1.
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
				// Moves from alpha_Reverse toward From; alpha_Reverse 0.8, From 0 and an eased 0.5
				// give 0.4.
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
	/// Four parabolic pieces split at 1, 2 and 2.5 over 2.75; input 0 gives 0, and input 1 gives
	/// 7.5625 times (1/22) squared, which is 0.015625, plus 0.984375, which is 1.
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
		if(TweenPanelListCount > 0){
			// The loop stops at the smaller of the cached and live counts, so removing panels
			// cannot cause an out-of-range index; null slots are skipped.
			for(int i=0; i < TweenPanelListCount && i < TweenPanelList.Count; i++){
				Panel = TweenPanelList[i];
				if(Panel != null){
					Panel.alpha = a;
				}
			}
		}
	}
	
	private void SetDisable(){
		// Switches off each panel's GameObject over the same bounded range.
		if(TweenPanelListCount > 0){
			for(int i=0; i < TweenPanelListCount && i < TweenPanelList.Count; i++){
				Panel = TweenPanelList[i];
				if(Panel != null){
					Panel.gameObject.SetActive(false);
				}
			}
		}
	}
	
	/// <summary>
	/// Calls the MessageEvent delegate first, then eventReceiver, then every listed receiver;
	/// DontRequireReceiver skips targets without the named method silently.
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
