/*
 * Moves the localPosition of each Transform in TweenTransformList from a start point toward To
 * (forward) or toward From (reverse) over Duration seconds after Delay, with linear or bounce
 * easing and an optional AnimationCurve. Each Play overload first stores its settings, then either
 * Reset puts the start points back to From/To or InitContinueData makes both start at the current
 * position, and PlayStart enables the component and runs one Update at once. Later Updates advance
 * time; on finish the tween loops or stops, can deactivate its transforms or snap back, and then
 * notifies the delegate, the single receiver and every listed receiver, in that order.
 */
using UnityEngine;
using System.Collections.Generic;

public class UITween_Position : MonoBehaviour
{
	public bool UseAnimeCurve;	// 커브 그래프로 움직이길 원할 경우 
	public AnimationCurve AnimeCurve = new AnimationCurve( new Keyframe( 0.0f, 0.0f, 0.0f, 1.0f ), new Keyframe( 1.0f, 1.0f, 1.0f, 0.0f ) );

	public Vector3 From = Vector3.zero;
	public Vector3 To = Vector3.zero;

	/// <summary>
	/// 값이 변화가 일어나는데 걸리는 시간. 
	/// 0은 값을 한번에 변환, 0보다 크면 해당 시간와 함께 각 프레임 그래프에 따라서 값을 변화.
	/// </summary>
	public float Duration;
	public float Delay;

	public bool IgnoreTimeScale = true;
	public int TweenGroup;

	// from to 간 정해진 Method대로 값 변화함.
	public enum Method
	{
		Linear,
		BounceIn,
		BounceOut,
	}

	// Animation Method 선정
	public Method method;

	public bool Loop;
	public bool ResetWhenFinsh;
	/// <summary>
	/// Set only by the Play overloads taking _DisableWhenFinsh, and it keeps its value for later
	/// plays that do not pass it.
	/// </summary>
	private bool DisableWhenFinsh;

	public GameObject eventReceiver;
	public string callWhenFinished;

	public List<UI_Struct_ButtonMessage> eventReceiverList
	{
		get { return MessageList; }
		set { MessageList = value; }
	}

	[HideInInspector] public object parameter;

	//Use Tween Transform List
	public List<Transform> TweenTransformList = new List<Transform>();
	Transform Trans;
	/// <summary>
	/// Cached list count, refreshed in Awake, OnEnable and PlayStart; SetAnime and SetDisable also
	/// bound their loops by the live Count in case the list shrank since.
	/// </summary>
	int TweenTransformListCount;

	List<UI_Struct_ButtonMessage> MessageList = new List<UI_Struct_ButtonMessage>();
	UI_Struct_ButtonMessage Msg = default(UI_Struct_ButtonMessage);

	float time_delta = 1f / 60f;

	int MessageListCount;
	public OnEventObject MessageEvent;
	public object MessagePar;

	float delay_now = 0.0f;
	float time_now = 0.0f;
	float realtime;
	/// <summary>
	/// Holds 1/Duration; it is read only when Duration is above zero, because PlayAnime uses
	/// realtime 1 otherwise.
	/// </summary>
	float animetime;
	bool Forward = true;

	/// <summary>
	/// Vct is the position last applied; Vct_Forward and Vct_Reverse are the start points of the
	/// forward and reverse legs, and each frame PlayAnime copies Vct into the other leg's start so
	/// a change of direction continues from the shown position.
	/// </summary>
	Vector3 Vct = Vector3.zero;
	Vector3 Vct_Forward = Vector3.zero;
	Vector3 Vct_Reverse = Vector3.zero;
	
	void Awake()
	{
		if ( 0.0f > Delay ) Delay = 0.0f;
		if ( 0.0f > Duration ) Duration = 0.0f;

		GetMessageListCount();
		GetTweenListCount();

		Vct = From;
		Reset();
	}
	
	void OnEnable()
	{
		// With no transforms to move the component switches itself off.
		if ( GetTweenListCount() <= 0 )
		{
			if ( this != null ) enabled = false;
		}
	}

	int GetTweenListCount()
	{
		TweenTransformListCount = TweenTransformList.Count;
		return TweenTransformListCount;
	}

	int GetMessageListCount()
	{
		MessageListCount = MessageList.Count;
		return MessageListCount;
	}

	public void AddEventReceiverList( GameObject fun_target, string fun_name, object fun_par )
	{
		UI_Struct_ButtonMessage message = new UI_Struct_ButtonMessage();	// 값넣을 구조체 공간 생성

		message.m_eventReceiver = fun_target;
		message.m_callWhenFinished = fun_name;
		message.m_par = fun_par;

		MessageList.Add( message ); // 리스트에 저장
	}

	public void RemoveEventReceiverList( GameObject fun_target, string fun_name )
	{
		int count = GetMessageListCount();

		if ( count > 0 )
		{
			// Walks backward so removing an entry does not shift the indexes still to be visited.
			for ( int i = count - 1; i >= 0; i-- )
			{
				if ( MessageList[i].m_eventReceiver == fun_target )
				{
					if ( MessageList[i].m_callWhenFinished == fun_name )
					{
						MessageList.Remove( MessageList[i] );
					}
				}
			}
		}
	}

	public void ClearEventReceiverList()
	{
		MessageList.Clear();
	}

	public void Play( bool isForward, bool resetOnPlay, float _duration, float _delay, GameObject _eventReceiver, string _callWhenFinished, object _parameter )
	{
		Duration = _duration;
		Delay = _delay;
		eventReceiver = _eventReceiver;
		callWhenFinished = _callWhenFinished;

		parameter = _parameter;

		if ( resetOnPlay ) Reset();
		else InitContinueData();

		PlayStart( isForward );
	}

	public void Play( bool isForward, bool resetOnPlay, float _duration, float _delay, GameObject _eventReceiver, string _callWhenFinished )
	{
		Duration = _duration;
		Delay = _delay;
		eventReceiver = _eventReceiver;
		callWhenFinished = _callWhenFinished;

		if ( resetOnPlay ) Reset();
		else InitContinueData();

		PlayStart( isForward );
	}

	public void Play( bool isForward, bool resetOnPlay, bool _DisableWhenFinsh, float _duration, float _delay )
	{
		DisableWhenFinsh = _DisableWhenFinsh;
		Duration = _duration;
		Delay = _delay;

		if ( resetOnPlay ) Reset();
		else InitContinueData();

		PlayStart( isForward );
	}

	public void Play( bool isForward, bool resetOnPlay, float _duration, float _delay )
	{
		Duration = _duration;
		Delay = _delay;

		if ( resetOnPlay ) Reset();
		else InitContinueData();

		PlayStart( isForward );
	}

	public void Play( bool isForward, bool resetOnPlay, GameObject _eventReceiver, string _callWhenFinished, object _parameter )
	{
		eventReceiver = _eventReceiver;
		callWhenFinished = _callWhenFinished;
		parameter = _parameter;

		if ( resetOnPlay ) Reset();
		else InitContinueData();

		PlayStart( isForward );
	}

	public void Play( bool isForward, bool resetOnPlay, GameObject _eventReceiver, string _callWhenFinished )
	{
		eventReceiver = _eventReceiver;
		callWhenFinished = _callWhenFinished;

		if ( resetOnPlay ) Reset();
		else InitContinueData();

		PlayStart( isForward );
	}

	public void Play( bool isForward, bool resetOnPlay, bool _DisableWhenFinsh )
	{
		DisableWhenFinsh = _DisableWhenFinsh;

		if ( resetOnPlay ) Reset();
		else InitContinueData();

		PlayStart( isForward );
	}

	public void Play( bool isForward, bool resetOnPlay )
	{
		if ( resetOnPlay ) Reset();
		else InitContinueData();

		PlayStart( isForward );
	}

	public void Play( bool isForward )
	{
		InitContinueData();
		PlayStart( isForward );
	}

	public void PlayForward()
	{
		InitContinueData();
		PlayStart( true );
	}

	public void PlayReverse()
	{
		InitContinueData();
		PlayStart( false );
	}

	/// <summary>
	/// Forward then runs From to To and reverse runs To to From, with the clocks at zero.
	/// </summary>
	public void Reset()
	{
		animetime = 1.0f / Duration;
		delay_now = 0.0f;
		time_now = 0.0f;

		Vct_Forward = From;
		Vct_Reverse = To;
	}

	/// <summary>
	/// Both legs start at the current position, so the next play moves on from where the transforms
	/// are rather than jumping.
	/// </summary>
	void InitContinueData()
	{
		Vct_Forward = Vct;
		Vct_Reverse = Vct;
	}

	void PlayStart( bool _Forward )
	{
		Forward = _Forward;
		delay_now = 0.0f;
		time_now = 0.0f;
		animetime = 1.0f / Duration;

		if ( GetTweenListCount() > 0 )
		{
			// With zero Duration the immediate Update finds time_now 0 not below Duration 0 and
			// finishes in the same call; if Delay is above zero the component stays enabled to
			// count it first.
			if ( Duration <= 0.0f )
			{
				if ( this != null ) enabled = Delay > 0.0f;
				Duration = 0.0f;
				Update();
			}
			else
			{
				if ( this != null ) enabled = true;
				Update();
			}
		}
		else
		{
			// No transforms: nothing moves, but finish handling and notifications still run at
			// once.
			if ( this != null ) enabled = false;
			if ( DisableWhenFinsh ) SetDisable();
			SendMessageEvent();
		}
	}

	void Update()
	{
		if ( IgnoreTimeScale ) time_delta = RealTime.deltaTime;
		else time_delta = Time.deltaTime;

		if ( delay_now >= Delay )
		{
			if ( time_now < Duration )
			{
				PlayAnime();
				// Time advances after the pose is applied, so the first frame shows the start
				// point; for example Duration 1 at 60 fps shows realtime 0, then about 0.0167.
				time_now = time_now + time_delta;
			}
			else
			{
				// Clamping makes the last PlayAnime use realtime exactly 1, so the tween lands on
				// its target.
				time_now = Duration;	// 타임 초과 방지
				PlayAnime();

				// Loop resets the legs to From/To and keeps the component enabled, so the next
				// Update replays the same direction from the start.
				if ( Loop ) Reset();
				else
				{
					if ( this != null ) enabled = false;
					if ( DisableWhenFinsh )SetDisable();
				}
				
				// Runs after the loop or stop step and snaps to the start of the leg just played:
				// From after forward, To after reverse.
				if ( ResetWhenFinsh )
				{
					// ResetWhenFinsh moves the transforms and Vct, so a continuing play starts
					// from where they are shown.
					if ( Forward ) SetAnime( Vct = From );
					else SetAnime( Vct = To );
				}
				SendMessageEvent();
			}
		}
		else delay_now += time_delta;
	}

	void PlayAnime()
	{
		if ( Forward )
		{
			if ( UseAnimeCurve )
			{
				if ( Duration <= 0.0f ) realtime = 1.0f;
				else realtime = animetime * time_now;

				// BounceIn applies BounceLogic to the progress directly; BounceOut mirrors it as 1
				// - BounceLogic(1 - t).
				if ( method != Method.Linear ) // 이외의 버운스 타입의 경우
				{
					if ( method == Method.BounceIn ) realtime = BounceLogic( realtime );
					else if ( method == Method.BounceOut ) realtime = 1.0f - BounceLogic( 1.0f - realtime );
				}

				// With the default curve, whose keys at (0,0) and (1,1) both have slope 1,
				// Evaluate returns its input, so the result matches the linear branch.
				Vct = Vct_Forward + ( To - Vct_Forward ) * AnimeCurve.Evaluate( realtime );
			}
			else
			{
				if ( Duration <= 0.0f ) realtime = 1.0f;
				else realtime = time_now / Duration;

				if ( method != Method.Linear ) // 이외의 버운스 타입의 경우
				{
					if ( method == Method.BounceIn ) realtime = BounceLogic( realtime );
					else if ( method == Method.BounceOut ) realtime = 1.0f - BounceLogic( 1.0f - realtime );
				}

				Vct = Vct_Forward + ( To - Vct_Forward ) * realtime;
			}

			Vct_Reverse = Vct;

			SetAnime( Vct );
		}
		else
		{
			if ( UseAnimeCurve )
			{
				if ( Duration <= 0.0f ) realtime = 1.0f;
				else realtime = animetime * time_now;

				if ( method != Method.Linear ) // 이외의 버운스 타입의 경우
				{
					if ( method == Method.BounceIn ) realtime = BounceLogic( realtime );
					else if ( method == Method.BounceOut ) realtime = 1.0f - BounceLogic( 1.0f - realtime );
				}

				// Moves from the reverse start toward From by the eased fraction.
				Vct = Vct_Reverse - ( Vct_Reverse - From ) * AnimeCurve.Evaluate( realtime );
			}
			else
			{
				if ( Duration <= 0.0f ) realtime = 1.0f;
				else realtime = time_now / Duration;

				if ( method != Method.Linear ) // 이외의 버운스 타입의 경우
				{
					if ( method == Method.BounceIn ) realtime = BounceLogic( realtime );
					else if ( method == Method.BounceOut ) realtime = 1.0f - BounceLogic( 1.0f - realtime );
				}

				Vct = Vct_Reverse - ( Vct_Reverse - From ) * realtime;
			}

			Vct_Forward = Vct;

			SetAnime( Vct );
		}
	}

	/// <summary>
	/// Piecewise parabolas over [0,1] that rise with shrinking bounces, giving 0 at 0 and 1 at 1;
	/// 7.5625 equals 121/16. Example: 0.5 falls in the second piece, b = 0.5 - 6/11 ≈ -0.0455, so
	/// 7.5625 × 0.00207 + 0.75 ≈ 0.766.
	/// </summary>
	float BounceLogic( float val )
	{
		if ( val < (4.0f/11.0f))
		{
			val = 7.5625f * val * val;
		}
		else if ( val < ( 8.0f / 11.0f ) )
		{
			float a = 121.0f / 16.0f;
			float b = val - ( 6.0f / 11.0f );
			val = b;
			val = a * b * val + ( 3.0f / 4.0f );
		}
		else if ( val < ( 10.0f / 11.0f ) )
		{
			float a = 121f / 16f;
			float b = val - ( 9.0f / 11.0f );
			val = b;
			val = a * b * val + ( 15.0f / 16.0f );
		}
		else
		{
			float a = 121f / 16f;
			// At val 1, b is 1/22, and 121/16 × 1/484 = 1/64, plus 63/64 gives exactly 1.
			float b = val - ( 21.0f / 22.0f );
			val = b;
			val = a * b * val + ( 63.0f / 64.0f );
		}

		return val;
	}
	
	void SetAnime( Vector3 v )
	{
		if( TweenTransformListCount > 0 )
		{
			for ( int i = 0; i < TweenTransformListCount && i < TweenTransformList.Count; i++ )
			{
				Trans = TweenTransformList[i];
				if ( Trans != null )
				{
					// Every listed transform gets the same local position, so they move together.
					Trans.localPosition = v;
				}
			}
		}
	}

	void SetDisable()
	{
		if ( TweenTransformListCount > 0 )
		{
			for ( int i = 0; i < TweenTransformListCount && i < TweenTransformList.Count; i++ )
			{
				Trans = TweenTransformList[i];
				if ( Trans != null )
				{
					// Deactivates the whole GameObject of each transform, not just this component.
					Trans.gameObject.SetActive( false );
				}
			}
		}
	}

	void SendMessageEvent()
	{
		if ( MessageEvent != null ) MessageEvent( MessagePar );

		if ( eventReceiver != null && callWhenFinished != null )
		{
			// With no parameter set, the receiver is passed this tween's GameObject instead.
			if ( parameter == null ) eventReceiver.SendMessage( callWhenFinished, gameObject, SendMessageOptions.DontRequireReceiver );
			else eventReceiver.SendMessage( callWhenFinished, parameter, SendMessageOptions.DontRequireReceiver );
		}

		if ( GetMessageListCount() > 0 )
		{
			// Walks a copy of the list, so a receiver may edit MessageList in its callback.
			UI_Struct_ButtonMessage[] msgs = MessageList.ToArray();
			for ( int i = 0; i < msgs.Length; i++ )
			{
				Msg = msgs[i];	// Get Message
				if ( Msg.m_eventReceiver != null )
				{
					if ( Msg.m_callWhenFinished != null )
					{
						Msg.m_eventReceiver.SendMessage( Msg.m_callWhenFinished, Msg.m_par, SendMessageOptions.DontRequireReceiver );
					}
				}
			}
		}
	}
}
