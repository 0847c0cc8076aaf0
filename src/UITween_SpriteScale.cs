/*
 * Animates the width and height of every UISprite in TweenTransformList between From and To, then
 * notifies listeners. A Play overload, PlayForward or PlayReverse picks the start point (Reset
 * restores From/To, InitContinueData continues from the current size Vct) and calls PlayStart,
 * which zeroes the timers and runs Update once. Update waits out Delay, drives PlayAnime each
 * frame until Duration elapses, and on finish loops or disables itself. PlayAnime turns elapsed
 * time into 0..1 progress, optionally eases it, and writes the size through SetAnime; finishing
 * calls SendMessageEvent.
 */
using UnityEngine;
using System.Collections.Generic;
using AnimationOrTween;

//----------------------------------
/// <summary>
/// Tween 調整UISprite大小
/// </summary>
public class UITween_SpriteScale : MonoBehaviour{
	
	public enum Method{
        Linear,
        BounceIn,
        BounceOut
	}
	/// <summary>
	/// When true, the progress (after any bounce easing) is fed through AnimeCurve, and the curve's
	/// value scales the size change; curve values outside 0..1 overshoot From or To.
	/// </summary>
	public bool UseAnimeCurve;
    public AnimationCurve AnimeCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
    
    public Method method = Method.Linear;

	public Vector2 From = Vector2.zero;
	public Vector2 To = Vector2.zero;
	public float Duration = 0f;
	public float Delay = 0;
	public int TweenGroup;
	
	/// <summary>
	/// 是否用lopp
	/// </summary>
    public bool Loop;
    public bool ResetWhenFinsh;
	/// <summary>
	/// Set only by the Play overloads that take it; when true, finishing without Loop deactivates
	/// each listed sprite's GameObject.
	/// </summary>
	bool DisableWhenFinsh = false;
    public bool IgnoreTimeScale = true;

	public List<UISprite> TweenTransformList = new List<UISprite>();
	List<UI_Struct_ButtonMessage> MessageList = new List<UI_Struct_ButtonMessage>();
	UI_Struct_ButtonMessage Msg = new UI_Struct_ButtonMessage();
	UISprite Sprite;

    /// <summary>
    /// Cached by GetTweenListCount; SetAnime and SetDisable stop at this value, so sprites added
    /// after the last refresh (Awake, OnEnable or PlayStart) are skipped until the next one.
    /// </summary>
    int TweenTransformListCount;
    int MessageListCount;

	//OnEvent是擴展的event模式。
	public OnEventObject MessageEvent;

	public object MessagePar;

	public GameObject eventReceiver;
	public string callWhenFinished;
	
	[HideInInspector]
	public System.Object parameter;

	float delay_now;
	float time_now;
	float time_delta = 0.016667f;
	/// <summary>
	/// Direction of the current play; also picks which end ResetWhenFinsh snaps back to.
	/// </summary>
	bool Forward = true;
	float realtime;
	/// <summary>
	/// Cached 1/Duration; with Duration zero it is infinity, which PlayAnime never uses because it
	/// checks Duration &lt;= 0 first.
	/// </summary>
	float animetime;


	/// <summary>
	/// Current size. Vct_Forward and Vct_Reverse are the start points of a forward and a reverse
	/// play; each direction's PlayAnime copies Vct into the other's start, so a later reverse
	/// begins where this play stopped.
	/// </summary>
	Vector2 Vct= Vector2.zero;
	Vector2 Vct_Forward = Vector2.zero;
	Vector2 Vct_Reverse = Vector2.zero;

	public List<UI_Struct_ButtonMessage> eventReceiverList 
	{ 
		get { 
			return MessageList; 
		} 
		set 
		{ 
			MessageList = value; 
		} 
	}


	void Awake(){
        if(Delay<0)Delay=0;
        if(Duration<0)Duration=0;

        GetMessageListCount();
        GetTweenListCount();

		Vct = From;
		Reset();
	}
	
	void OnEnable ()	{

        // Also refreshes the cached count; with no sprites the component turns itself off so
        // Update never runs.
        if (GetTweenListCount() <= 0 && this != null) { this.enabled = false; }
	}

    int GetTweenListCount(){
        TweenTransformListCount = TweenTransformList.Count;
        return TweenTransformListCount;
    }

    int GetMessageListCount(){
        MessageListCount = MessageList.Count;
        return MessageListCount;
    }

	public void AddEventReceiverList(GameObject fun_target,string fun_name,object fun_par){
		UI_Struct_ButtonMessage temp_msg = new UI_Struct_ButtonMessage();
		temp_msg.m_eventReceiver = fun_target;
		temp_msg.m_callWhenFinished = fun_name;
		temp_msg.m_par = fun_par;
		MessageList.Add(temp_msg);
	}

	public void RemoveEventReceiverList(GameObject fun_target,string fun_name){
		int count = GetMessageListCount();
		if(count >0){
			// Walks from the end so a removal does not shift entries still to be checked; every
			// entry matching both receiver and method name is removed.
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

	public void Play(bool isForward, bool resetOnPlay, float _duration, float _delay, GameObject _eventReceiver, string _callWhenFinished, object _parameter)
	{
		Duration = _duration;
		Delay = _delay;

		eventReceiver = _eventReceiver;
		callWhenFinished = _callWhenFinished;
		parameter = _parameter;

		// resetOnPlay restarts from From or To; otherwise the tween continues from the current
		// size.
		if (resetOnPlay) Reset();
		else InitContinueData();
		PlayStart(isForward);
		
	}
	public void Play(bool isForward, bool resetOnPlay, float _duration, float _delay, GameObject _eventReceiver, string _callWhenFinished)
	{
		Duration = _duration;
		Delay = _delay;
		
		eventReceiver = _eventReceiver;
		callWhenFinished = _callWhenFinished;
		
		if (resetOnPlay) Reset();
		else InitContinueData();
		PlayStart(isForward);
	}
    public void Play(bool isForward, bool resetOnPlay, bool _DisableWhenFinsh, float _duration, float _delay)
    {
        DisableWhenFinsh = _DisableWhenFinsh;
        Duration = _duration;
        Delay = _delay;

        if (resetOnPlay) Reset();
        else InitContinueData();
        PlayStart(isForward);
    }
	public void Play(bool isForward, bool resetOnPlay, float _duration, float _delay)
	{
		Duration = _duration;
		Delay = _delay;
		
		if (resetOnPlay) Reset();
		else InitContinueData();
		PlayStart(isForward);
	}
	public void Play(bool isForward, bool resetOnPlay, GameObject _eventReceiver, string _callWhenFinished, object _parameter)
	{
		
		eventReceiver = _eventReceiver;
		callWhenFinished = _callWhenFinished;
		parameter = _parameter;
		
		if (resetOnPlay) Reset();
		else InitContinueData();
		PlayStart(isForward);
	}
	public void Play(bool isForward, bool resetOnPlay, GameObject _eventReceiver, string _callWhenFinished)
	{
		eventReceiver = _eventReceiver;
		callWhenFinished = _callWhenFinished;
		
		if (resetOnPlay) Reset();
		else InitContinueData();
		PlayStart(isForward);
    }
    public void Play(bool isForward, bool resetOnPlay, bool _DisableWhenFinsh)
    {
        DisableWhenFinsh = _DisableWhenFinsh;
        if (resetOnPlay) Reset();
        else InitContinueData();
        PlayStart(isForward);
    }
    public void Play(bool isForward, bool resetOnPlay)
	{
		if (resetOnPlay) Reset();
		else InitContinueData();
		PlayStart(isForward);
	}
	/// <summary>
	/// Always continues from the current size, e.g. reversing halfway through a forward play
	/// shrinks back from that midpoint.
	/// </summary>
	public void Play(bool isForward)
	{
		InitContinueData();
		PlayStart(isForward);
	}

	// ----------
	public void PlayForward()
	{
		InitContinueData();
		PlayStart(true);
	}
	public void PlayReverse()
	{
		InitContinueData();
		PlayStart(false);
	}

	// ------------
	///<summary>
	///復原至UITween.Play(bool isForward)前的資料。
	///</summary>
	public void Reset()
	{
		animetime=1/Duration;
		delay_now = 0;
		time_now = 0;
		Vct_Forward = From;
		Vct_Reverse = To;
	}

	void InitContinueData()
	{
		// Both start points take the current size, so either direction starts from where the
		// sprites are now.
		Vct_Forward = Vct;
		Vct_Reverse = Vct;
	}

	void PlayStart(bool _Forward)
	{
		Forward = _Forward;
		delay_now = 0f;
		time_now = 0f;
		animetime=1/Duration;

        if (GetTweenListCount() > 0)
        {
            // A zero duration runs one Update directly, which with no delay sets the end size and
            // notifies at once; with a delay the component stays on until it is met.
            if (Duration <= 0f)
			{
				if (this != null) {this.enabled = Delay > 0f;}
				Duration=0;
				Update();
			}else{
				if (this != null) {this.enabled = true;}
				Update();
            }

        }else{
			// With no sprites there is nothing to animate, so listeners are notified at once.
			if (this != null) {this.enabled = false;}
			if(DisableWhenFinsh)SetDisable();
			SendMessageEvent();
        }

	}
	
	/// <summary>
	/// Runs each frame while enabled and once directly from PlayStart, so the first frame's delta
	/// is counted immediately. PlayAnime is called before time_now advances, so the first drawn
	/// frame is progress 0.
	/// </summary>
	void Update ()	{
		if(IgnoreTimeScale)
		{
			this.time_delta = RealTime.deltaTime;
			
        }
		else
		{
			this.time_delta = Time.deltaTime;
		}
		if(delay_now >= Delay){
			if ( time_now < Duration ){
				PlayAnime();
				time_now+= time_delta;
			}else{
				// Clamps to Duration and draws a final frame at progress 1, so the sprites land on
				// the end value whatever the last delta was.
				time_now = Duration;
				this.PlayAnime();
				// Reset restores From and To as start points, so each cycle replays the same
				// direction rather than ping-ponging.
				if (Loop){
					Reset();
				}else{
                    if (this != null) { this.enabled = false;}
					if (this.DisableWhenFinsh) {this.SetDisable();}
                }
                // Overrides the final frame and snaps the size back to this play's start end: From
                // when forward, To when reverse.
                if(ResetWhenFinsh){
                    if(Forward)SetAnime(Vct = From);
                    else SetAnime(Vct = To);

                }
				SendMessageEvent();
			}
		}else{
			delay_now+=time_delta;
		}
	}

    void PlayAnime(){
        if (Forward){
            if(UseAnimeCurve){
                if (Duration <= 0) { realtime = 1; } else { realtime = animetime * time_now;}

				// BounceIn maps progress through BounceLogic; BounceOut mirrors it as 1 -
				// BounceLogic(1 - t); Linear leaves it unchanged.
				switch(method){
					case Method.BounceIn:
					realtime = BounceLogic(realtime);
					break;
					case Method.BounceOut:
					realtime = 1-BounceLogic(1-realtime);
					break;
				}
                Vct = Vct_Forward + (To - Vct_Forward) * AnimeCurve.Evaluate(realtime);
                
            }else{
                // Example: Duration 0.5 and time_now 0.25 give realtime 0.5; linear with From
                // (0,0) and To (100,50) sets Vct to (50,25).
                if (Duration <= 0) { realtime = 1; } else { realtime = time_now / Duration;}
				switch(method){
					case Method.BounceIn:
					realtime = BounceLogic(realtime);
					break;
					case Method.BounceOut:
					realtime = 1-BounceLogic(1-realtime);
					break;
				}
                Vct = Vct_Forward + (To - Vct_Forward) * realtime;
            }
			Vct_Reverse = Vct;
            SetAnime(Vct);
        }else{
            if(UseAnimeCurve){
                if (Duration <= 0) { realtime = 1; } else { realtime = animetime * time_now;}
				switch(method){
					case Method.BounceIn:
					realtime = BounceLogic(realtime);
					break;
					case Method.BounceOut:
					realtime = 1-BounceLogic(1-realtime);
					break;
				}
                 Vct = Vct_Reverse - (Vct_Reverse - From) * AnimeCurve.Evaluate(realtime);
            }else{
                if (Duration <= 0) { realtime = 1; } else { realtime = time_now / Duration;}
				switch(method){
					case Method.BounceIn:
					realtime = BounceLogic(realtime);
					break;
					case Method.BounceOut:
					realtime = 1-BounceLogic(1-realtime);
					break;
				}
                Vct = Vct_Reverse-  (Vct_Reverse - From) * realtime;
            }
			Vct_Forward = Vct;
            SetAnime(Vct);
        }

	}

	/// <summary>
	/// Four parabolic arcs over 0..1: the first rises from 0 to 1 at 1/2.75, and each later one
	/// dips to 0.75, 0.9375 and 0.984375 at its middle and returns to 1 at its ends, so 0 maps to 0
	/// and 1 to 1. Example: 0.5 lies in the second arc, 7.5625 * (0.5 - 0.545454)^2 + 0.75 ≈
	/// 0.7656.
	/// </summary>
	float BounceLogic(float val) {
		if (val < 0.363636f) { //  0.363636f = (1/ 2.75f)
			val = 7.5625f * val * val;
		} else if(val < 0.727272f){  //  0.727272f = (2 / 2.75f) 
			float s = 7.5625f;
			float unitValue = (val - 0.545454f); //  0.545454f = (1.5f / 2.75f) 
			val = unitValue;
			val = s * unitValue * val + .75f;
		} else if (val < 0.90909f) { //  0.90909f = (2.5f / 2.75f) 
			float s = 7.5625f;
			float unitValue = (val - .818181f); //  0.818181f = (2.25f / 2.75f) 
			val = unitValue;
			val = s * unitValue * val + .9375f;
		} else {
			float s = 7.5625f;
			float unitValue = (val - .9545454f); //  0.9545454f = (2.625f / 2.75f) 
			val = unitValue;
			val = s * unitValue * val + .984375f;
		}
		return val;
	}

	/// <summary>
	/// The int cast truncates, e.g. 49.9 becomes 49; null entries are skipped.
	/// </summary>
	void SetAnime(Vector2 v){
        if(TweenTransformListCount > 0) {
			for (int i = 0; i < TweenTransformListCount && i < TweenTransformList.Count; i++) {
				Sprite = TweenTransformList[i];
				if(Sprite != null) {Sprite.width = (int)v.x;Sprite.height = (int)v.y;}
			}
		}

	}

	void SetDisable(){
        if(TweenTransformListCount > 0) {
			for (int i = 0; i < TweenTransformListCount && i < TweenTransformList.Count; i++) {
				Sprite = TweenTransformList[i];
				if(Sprite != null) {Sprite.gameObject.SetActive(false);}
			}
		}
	}

    /// <summary>
    /// Order: the MessageEvent delegate with MessagePar, then eventReceiver with parameter or, if
    /// that is null, this GameObject, then each listed receiver with its own m_par; receivers
    /// lacking the method are ignored.
    /// </summary>
    void SendMessageEvent(){
        if (MessageEvent != null) MessageEvent(MessagePar);
        if (eventReceiver != null && callWhenFinished != null){
            if(parameter == null)
            {
                eventReceiver.SendMessage(callWhenFinished, gameObject, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                eventReceiver.SendMessage(callWhenFinished, parameter, SendMessageOptions.DontRequireReceiver);
            }
        }
        if (GetMessageListCount() > 0) {
			// Walks a copy of the list, so a receiver may edit MessageList in its callback.
			UI_Struct_ButtonMessage[] msgs = MessageList.ToArray();
			for (int i = 0; i < msgs.Length; i++) {
				Msg = msgs[i];
				if(Msg.m_eventReceiver != null && Msg.m_callWhenFinished != null) Msg.m_eventReceiver.SendMessage(Msg.m_callWhenFinished, Msg.m_par, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

    	
}
