using UnityEngine;
using System.Collections.Generic;
using System.Timers;
using AnimationOrTween;

//----------------------------------
/// <summary>
/// Tween 震動。
/// </summary>
public class UITween_Shake : MonoBehaviour{
	
	/// <summary>
	/// Each axis offset is Range times a random integer in [-10, 9] times 0.05, so with Range 6 the
	/// x offset runs from -3 to 2.7 units.
	/// </summary>
	public Vector2 Range = new Vector2(6, 6);
	public float Duration = 0.2f;
	public Transform TargetTransform;
	public float Delay;
	/// <summary>
	/// Number of Update calls a new offset is held before the next one is drawn; 0 and 1 both give
	/// a new offset every frame.
	/// </summary>
	public int UpdateFrame = 1;
	public int TweenGroup;

	public bool Loop;
	public bool IgnoreTimeScale = true;

	public GameObject eventReceiver;
	public string callWhenFinished;
	
	[HideInInspector]
	public System.Object parameter;

	List<UI_Struct_ButtonMessage> MessageList = new List<UI_Struct_ButtonMessage>();
	UI_Struct_ButtonMessage Msg = new UI_Struct_ButtonMessage();

    int MessageListCount;

	//OnEvent是擴展的event模式。
	public OnEventObject MessageEvent;

	public object MessagePar;

	float delay_now;
	float time_now;
	/// <summary>
	/// Placeholder step of about one 60 fps frame; Update overwrites it before it is read.
	/// </summary>
	float time_delta = 0.016667f;
	int frame_now;

	/// <summary>
	/// Resting local position captured once; every shake offset is measured from it and the finish
	/// snaps back to it.
	/// </summary>
	Vector3 Default_TransVct = Vector3.zero;
	Transform Default_Trans = null;


	public List<UI_Struct_ButtonMessage> eventReceiverList { get { return MessageList; } set { MessageList = value; } }


	void Awake ()	{
		if(TargetTransform == null){
			TargetTransform = gameObject.transform;
		}
		// The resting position is captured only the first time, so changing TargetTransform later
		// keeps the old rest point.
		if(Default_Trans == null){
			Default_Trans = TargetTransform;
			Default_TransVct = Default_Trans.localPosition;
		}


		// Negative inspector values are clamped so the delay and duration comparisons in Update
		// behave.
		if(Delay<0)Delay=0;
		if(Duration<0)Duration=0;
		if(UpdateFrame<0)UpdateFrame=0;

        GetMessageListCount();

		Reset();
	}
	void OnEnable ()	{
		// Without a target there is nothing to shake, so the component stays off until PlayStart
		// turns it on.
		if(TargetTransform == null && this != null){this.enabled = false;}
	}

    int GetMessageListCount(){
        MessageListCount = MessageList.Count;
        return MessageListCount;
    }

	public void AddEventReceiverList(GameObject fun_target,string fun_name,System.Object fun_par){
		UI_Struct_ButtonMessage temp_msg = new UI_Struct_ButtonMessage();
		temp_msg.m_eventReceiver = fun_target;
		temp_msg.m_callWhenFinished = fun_name;
		temp_msg.m_par = fun_par;
		MessageList.Add(temp_msg);
	}

	public void RemoveEventReceiverList(GameObject fun_target,string fun_name){
		// Walks backwards so removing an entry does not skip the one after it; every entry
		// matching both target and name is removed.
		int count = GetMessageListCount();
		if(count >0){
			for (int i = count - 1; i >= 0; i--) {
				if(MessageList[i].m_eventReceiver == fun_target){
					if(MessageList[i].m_callWhenFinished == fun_name){
						MessageList.Remove(MessageList[i]);
					}
				}
			}
		}
	}

	public void ClearEventReceiverList(){
		MessageList.Clear();
	}

	// ----------extend method.

	/// <summary>
	/// Plays the shake not change Tween parameter
	/// </summary>
	/// <param name='resetOnPlay'>
	/// Reset on play.
	/// </param>
	/// <param name='_duration'>
	/// _duration.
	/// </param>
	/// <param name='_delay'>
	/// _delay.
	/// </param>
	/// <param name='_eventReceiver'>
	/// _event receiver.
	/// </param>
	/// <param name='_callWhenFinished'>
	/// _call when finished.
	/// </param>
	/// <param name='_parameter'>
	/// _parameter.
	/// </param>
	public void Play(bool resetOnPlay, float _duration, float _delay, GameObject _eventReceiver, string _callWhenFinished, System.Object _parameter)
	{
		Duration = _duration;
		Delay = _delay;

		eventReceiver = _eventReceiver;
		callWhenFinished = _callWhenFinished;
		parameter = _parameter;
		
		// Only the timers are cleared; with resetOnPlay false they are still zeroed in PlayStart.
		if (resetOnPlay) Reset();
		PlayStart();
	}
	
	/// <summary>
	/// Plays the shake not change Tween parameter
	/// </summary>
	/// <param name='resetOnPlay'>
	/// Reset on play.
	/// </param>
	/// <param name='_duration'>
	/// _duration.
	/// </param>
	/// <param name='_delay'>
	/// _delay.
	/// </param>
	/// <param name='_eventReceiver'>
	/// _event receiver.
	/// </param>
	/// <param name='_callWhenFinished'>
	/// _call when finished.
	/// </param>
	public void Play(bool resetOnPlay, float _duration, float _delay, GameObject _eventReceiver, string _callWhenFinished)
	{
		Duration = _duration;
		Delay = _delay;
		
		eventReceiver = _eventReceiver;
		callWhenFinished = _callWhenFinished;
		
		if (resetOnPlay) Reset();
		PlayStart();
	}
	
	/// <summary>
	/// Plays the shake not change Tween parameter
	/// </summary>
	/// <param name='resetOnPlay'>
	/// Reset on play.
	/// </param>
	/// <param name='_duration'>
	/// _duration.
	/// </param>
	/// <param name='_delay'>
	/// _delay.
	/// </param>
	public void Play(bool resetOnPlay, float _duration, float _delay)
	{
		Duration = _duration;
		Delay = _delay;
		
		if (resetOnPlay) Reset();
		PlayStart();
	}
	/// <summary>
	/// Plays the shake not change Tween parameter
	/// </summary>
	/// <param name='resetOnPlay'>
	/// Reset on play.
	/// </param>
	/// <param name='_eventReceiver'>
	/// _event receiver.
	/// </param>
	/// <param name='_callWhenFinished'>
	/// _call when finished.
	/// </param>
	/// <param name='_parameter'>
	/// _parameter.
	/// </param>
	public void Play(bool resetOnPlay, GameObject _eventReceiver, string _callWhenFinished, System.Object _parameter)
	{
		
		eventReceiver = _eventReceiver;
		callWhenFinished = _callWhenFinished;
		parameter = _parameter;
		
		if (resetOnPlay) Reset();
		PlayStart();
	}
	
	
	/// <summary>
	/// Plays the shake not change Tween parameter
	/// </summary>
	/// <param name='resetOnPlay'>
	/// Reset on play.
	/// </param>
	/// <param name='_eventReceiver'>
	/// _event receiver.
	/// </param>
	/// <param name='_callWhenFinished'>
	/// _call when finished.
	/// </param>
	public void Play(bool resetOnPlay, GameObject _eventReceiver, string _callWhenFinished)
	{
		eventReceiver = _eventReceiver;
		callWhenFinished = _callWhenFinished;
		
		if (resetOnPlay) Reset();
		PlayStart();
	}

	/// <summary>
	/// Plays the shake not change Tween parameter
	/// </summary>
	/// <param name='resetOnPlay'>
	/// Reset on play.
	/// </param>
	public void Play(bool resetOnPlay)
	{
		if (resetOnPlay) Reset();
		PlayStart();
	}
	
	/// <summary>
	/// Plays the shake not change Tween parameter
	/// </summary>
	public void Play()
	{
		PlayStart();
	}

	// ------------
	///<summary>
	///Reset this instance.
	///</summary>
	public void Reset()
	{
		// Clears only the timers; frame_now keeps its count, so the first offset of the next run
		// may wait up to UpdateFrame frames.
		delay_now = 0;
		time_now = 0;
	}

	void PlayStart()
	{
		delay_now = 0f;
		time_now = 0f;
		if (TargetTransform != null ){
			if(Default_Trans == null){
				Default_Trans = TargetTransform;
				Default_TransVct = Default_Trans.localPosition;
			}

			// A zero duration runs one Update directly; with no delay this snaps to rest and
			// notifies in the same call.
			if (Duration <= 0f)
			{
				if (this != null) {this.enabled = Delay > 0f;}
				Duration=0;
				// With a positive Delay this call only adds one frame to the delay timer, and the
				// component stays on to finish once it is met.
				Update();
			}else{
				if (this != null) {this.enabled = true;}
				Update();
			}

		}else{
			// No target means the shake is skipped but listeners are still notified, so callers
			// waiting on completion are not left hanging.
			if (this != null) {this.enabled = false;}
			SendMessageEvent();
		}
	}

	void Update ()	{
		if(IgnoreTimeScale)
		{
			this.time_delta = RealTime.deltaTime;
		}
		else
		{
			this.time_delta = Time.deltaTime;
        }
		// The delay counter only grows, so once passed it is not waited for again until Reset or
		// PlayStart.
		if(delay_now >= Delay){
			if ( time_now < Duration ){
				if (frame_now <= 0 ){
					PlayAnime();
					frame_now=this.UpdateFrame;
				}
				frame_now--;
				time_now+= time_delta;
			}else{
				// Clamps the timer, then restores the rest position before listeners run so they
				// see the element in place.
				time_now = Duration;
				this.ResetAnime();
				if (Loop){
					// Looping restarts the delay too, so every cycle waits Delay again and
					// notifies listeners each cycle.
					Reset();
				}else{
					if (this != null) {this.enabled = false;}
                }
                SendMessageEvent();
			}
		}else{
			delay_now+=time_delta;
		}
	}

	void PlayAnime(){
		if(TargetTransform != null) { TargetTransform.localPosition = new Vector3(Default_TransVct.x + Range.x * UI_Manager.GetRandom.Next(-10,10) * 0.05f, Default_TransVct.y + Range.y * UI_Manager.GetRandom.Next(-10,10) * 0.05f,Default_TransVct.z);}
	}

	void ResetAnime(){
		if(TargetTransform != null) { TargetTransform.localPosition = Default_TransVct;}
	}

	   void SendMessageEvent(){

        // Listeners are notified in order: the delegate, then the single receiver, then each entry
        // of the list.
        if (MessageEvent != null) MessageEvent(MessagePar);
        if (eventReceiver != null && callWhenFinished != null){
            if(parameter == null)
            {
                // With no parameter the receiver gets this GameObject as the message argument.
                eventReceiver.SendMessage(callWhenFinished, gameObject, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                eventReceiver.SendMessage(callWhenFinished, parameter, SendMessageOptions.DontRequireReceiver);
            }
        }
        if (GetMessageListCount() > 0) {
			// Walks a copy of the list, so it may change while messages are being sent.
			UI_Struct_ButtonMessage[] msgs = MessageList.ToArray();
			for (int i = 0; i < msgs.Length; i++) {
				Msg = msgs[i];
				if(Msg.m_eventReceiver != null && Msg.m_callWhenFinished != null) Msg.m_eventReceiver.SendMessage(Msg.m_callWhenFinished, Msg.m_par, SendMessageOptions.DontRequireReceiver);
			}
		}
    }
	
}
