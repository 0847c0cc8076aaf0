using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class UITween_LabelCount : MonoBehaviour
{
	public UILabel Label;

	public string TextBegin;
	public string TextEnd;

	public int From;
	public int To;

	/// <summary>
	/// 값이 변화가 일어나는데 걸리는 시간. 
	/// 0은 값을 한번에 변환, 0보다 크면 해당 시간와 함께 각 프레임 그래프에 따라서 값을 변화.
	/// </summary>
	public float Duration;
	public float Delay;

	public int UpdateFrame = 3;
	public bool IgnoreTimeScale = true;
	public int TweenGroup;

	public bool Loop;
	public bool ResetWhenFinsh;
	public bool UsingAmountFormat;

	public GameObject eventReceiver;
	public string callWhenFinished;

	public List<UI_Struct_ButtonMessage> eventReceiverList
	{
		get { return MessageList; }
		set { MessageList = value; }
	}

	[HideInInspector] public object parameter;

	List<UI_Struct_ButtonMessage> MessageList = new List<UI_Struct_ButtonMessage>();
	UI_Struct_ButtonMessage Msg = default(UI_Struct_ButtonMessage);

	float time_delta = 1f / 60f;

	int MessageListCount;
	public OnEventObject MessageEvent;
	public object MessagePar;

	float delay_now = 0.0f;
	float time_now = 0.0f;
	int frame_now = 0;
	bool Forward = true;

	float realtime;

	int text_count;
	int text_count_Forward;
	int text_count_Reverse;

	StringBuilder str_Text = new StringBuilder();

	void Awake()
	{
		if ( Label == null ) Label = gameObject.GetComponent<UILabel>();
		if ( 0.0f > Delay ) Delay = 0.0f;
		if ( 0.0f > Duration ) Duration = 0.0f;
		if ( UpdateFrame < 0 ) UpdateFrame = 0;

		GetMessageListCount();

		text_count = From;
		Reset();
	}
	
	void OnEnable()
	{
		if ( Label == null )
		{
			enabled = false;
			return;
		}
	}

	/// <summary>
	/// Keeps the cached count in step with the list.
	/// </summary>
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
			// Walks backwards so removing an entry does not shift the indexes still to visit.
			for ( int i = count - 1; i >= 0; i-- )
			{
				if ( MessageList[ i ].m_eventReceiver == fun_target )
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
		else
		{
			// Keeping the current value as both starts makes the next play continue from the shown
			// number.
			text_count_Forward = text_count;
			text_count_Reverse = text_count;
		}

		PlayStart( isForward );
	}

	public void Play( bool isForward, bool resetOnPlay, float _duration, float _delay, GameObject _eventReceiver, string _callWhenFinished )
	{
		Duration = _duration;
		Delay = _delay;
		eventReceiver = _eventReceiver;
		callWhenFinished = _callWhenFinished;

		if ( resetOnPlay ) Reset();
		else
		{
			text_count_Forward = text_count;
			text_count_Reverse = text_count;
		}

		PlayStart( isForward );
	}

	public void Play( bool isForward, bool resetOnPlay, float _duration, float _delay )
	{
		Duration = _duration;
		Delay = _delay;

		if ( resetOnPlay ) Reset();
		else
		{
			text_count_Forward = text_count;
			text_count_Reverse = text_count;
		}

		PlayStart( isForward );
	}

	public void Play( bool isForward, bool resetOnPlay, GameObject _eventReceiver, string _callWhenFinished, object _parameter )
	{
		eventReceiver = _eventReceiver;
		callWhenFinished = _callWhenFinished;
		parameter = _parameter;

		if ( resetOnPlay ) Reset();
		else
		{
			text_count_Forward = text_count;
			text_count_Reverse = text_count;
		}

		PlayStart( isForward );
	}

	public void Play( bool isForward, bool resetOnPlay, GameObject _eventReceiver, string _callWhenFinished )
	{
		eventReceiver = _eventReceiver;
		callWhenFinished = _callWhenFinished;

		if ( resetOnPlay ) Reset();
		else
		{
			text_count_Forward = text_count;
			text_count_Reverse = text_count;
		}

		PlayStart( isForward );
	}

	public void Play( bool isForward, bool resetOnPlay )
	{
		if ( resetOnPlay ) Reset();
		else
		{
			text_count_Forward = text_count;
			text_count_Reverse = text_count;
		}

		PlayStart( isForward );
	}

	public void Play( bool isForward )
	{
		text_count_Forward = text_count;
		text_count_Reverse = text_count;

		PlayStart( isForward );
	}

	public void PlayForward()
	{
		text_count_Forward = text_count;
		text_count_Reverse = text_count;

		PlayStart( true );
	}

	public void PlayReverse()
	{
		text_count_Forward = text_count;
		text_count_Reverse = text_count;

		PlayStart( false );
	}

	public void Reset()
	{
		delay_now = 0.0f;
		time_now = 0.0f;

		text_count_Forward = From;
		text_count_Reverse = To;
	}

	void PlayStart( bool _Forward )
	{
		Forward = _Forward;
		delay_now = 0.0f;
		time_now = 0.0f;

		if ( Label != null )
		{
			// With zero Duration a single Update call runs the whole tween at once, so it finishes
			// in the same call. If Delay is above zero, the component stays on to count it and
			// finishes once it is met.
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
			// With no label, nothing is animated and the finish notifications fire at once.
			if ( this != null ) enabled = false;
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
				// The label text is refreshed only every UpdateFrame+1 frames; with UpdateFrame 3
				// it is rebuilt on frames 0, 4, 8 and so on. Time still advances every frame.
				if ( frame_now <= 0 )
				{
					PlayAnime();
					frame_now = UpdateFrame;
				}

				frame_now--;
				time_now = time_now + time_delta;
			}
			else
			{
				// Clamps the elapsed time so the final PlayAnime lands exactly on the end value.
				time_now = Duration;	// 타임 초과 방지
				PlayAnime();

				// With Loop, Reset rewinds to From/To and the component stays enabled, so the next
				// Update starts over; the finish event still fires on every lap.
				if ( Loop ) Reset();
				else if ( this != null ) enabled = false;

				// ResetWhenFinsh rewrites the label text and text_count, so a later continuing
				// play starts from the value shown.
				if ( ResetWhenFinsh )
				{
					if ( Forward ) SetAnime( text_count = From );
					else SetAnime( text_count = To );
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
			if ( Duration <= 0.0f ) realtime = 1.0f;
			else realtime = time_now / Duration;

			// Flooring after adding 0.5 rounds to nearest for rising and falling deltas alike.
			// Example: From 0, To 10 at 0.34 of Duration gives floor(3.4+0.5) = 3; at 0.35 it gives
			// floor(3.5+0.5) = 4; From 10, To 0 at the end gives 10 + floor(-10+0.5) = 0.
			text_count = text_count_Forward + Mathf.FloorToInt( ( To - text_count_Forward ) * realtime + 0.5f );
			// The reached value becomes the reverse start, so a later reverse play continues from
			// here.
			text_count_Reverse = text_count;

			SetAnime( text_count );
		}
		else
		{
			if ( Duration <= 0.0f ) realtime = 1.0f;
			else realtime = time_now / Duration;

			// Counts from the last shown value toward From, rounded to nearest whichever way the
			// span runs.
			text_count = text_count_Reverse - Mathf.FloorToInt( ( text_count_Reverse - From ) * realtime + 0.5f );
			// The reached value becomes the forward start, so a later forward play continues from
			// here.
			text_count_Forward = text_count;

			SetAnime( text_count );
		}
	}

	void SetAnime( int count )
	{
		if ( Label != null )
		{
			str_Text.Length = 0;

			if( UsingAmountFormat ) Label.text = TextBegin + UI_Manager.SetAmountFormat( count ) + TextEnd;
			else Label.text = str_Text.Append(TextBegin).Append(count).Append(TextEnd).ToString();
		}
	}

	void SendMessageEvent()
	{
		if ( MessageEvent != null ) MessageEvent( MessagePar );

		if ( eventReceiver != null && callWhenFinished != null )
		{
			// With no parameter the receiver gets this GameObject as its argument.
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
