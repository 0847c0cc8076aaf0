/*
 * Scales every Transform in TweenTransformList by writing a localScale that moves from one Vector3
 * to another over Duration seconds, then notifies listeners. The public Play overloads and
 * PlayForward/PlayReverse store their settings, choose start points via Reset (the fixed
 * endpoints) or InitContinueData (the current value), and call PlayStart. PlayStart enables the
 * component and runs one Update immediately. Update first uses up Delay, then advances time_now,
 * and PlayAnime converts that time into eased progress and applies the blended scale through
 * SetAnime. When a run ends, the tween restarts or stops, and SendMessageEvent notifies the
 * delegate, the single receiver and the receiver list.
 */
using System.Collections.Generic;

using UnityEngine;


public class UITween_Scale : MonoBehaviour
{

    /// <summary>
    /// Selects whether AnimeCurve.Evaluate reshapes the eased progress before the blend.
    /// </summary>
    public bool UseAnimeCurve;
    public float Duration;
    public float Delay;
    public int TweenGroup;
    /// <summary>
    /// When set, each finish calls Reset, so the next run starts over from From or To and waits
    /// through Delay again; listeners are notified after every cycle.
    /// </summary>
    public bool Loop;
    /// <summary>
    /// When set, the targets return to the start scale of the direction just played.
    /// </summary>
    public bool ResetWhenFinsh;
    /// <summary>
    /// Changed only by the Play overloads taking _DisableWhenFinsh, and it keeps its value for
    /// later plays.
    /// </summary>
    bool DisableWhenFinsh;

    public Method method;
    public enum Method
    {
        Linear,
        BounceIn,
        BounceOut
    }


    /// <summary>
    /// Assigning this replaces the list object, so later Add and Remove calls edit the assigned
    /// list.
    /// </summary>
    public List<UI_Struct_ButtonMessage> eventReceiverList
    {
        set { MessageList = value; }
        get { return MessageList; }
    }

    /// <summary>
    /// The two keys run from (0,0) to (1,1) with slope 1 at each, so the default curve passes
    /// progress through essentially unchanged.
    /// </summary>
    public AnimationCurve AnimeCurve =
        new AnimationCurve(new Keyframe[] { new Keyframe(0, 0, 0, 1), new Keyframe(1, 1, 1, 0) });

    /// <summary>
    /// Each axis is blended independently. From (0,0,0) to (1,1,1) gives (0.5,0.5,0.5) halfway
    /// through a linear run.
    /// </summary>
    public Vector3 From = Vector3.zero;
    public Vector3 To = Vector3.zero;

    /// <summary>
    /// When false, Time.deltaTime is used, which is scaled by Time.timeScale, so a paused timeScale
    /// also pauses the delay and the tween.
    /// </summary>
    public bool IgnoreTimeScale = true;


    /// <summary>
    /// When parameter is null, this receiver is sent the tween's own GameObject instead.
    /// </summary>
    public GameObject eventReceiver;
    public string callWhenFinished;

    [HideInInspector]
    public object parameter;

    public List<Transform> TweenTransformList = new List<Transform>();
    Transform Trans;
    /// <summary>
    /// Refreshed from TweenTransformList.Count only in Awake, OnEnable and PlayStart. The loops in
    /// SetAnime and SetDisable stop at the smaller of this and the live count.
    /// </summary>
    int TweenTransformListCount;

    private List<UI_Struct_ButtonMessage> MessageList = new List<UI_Struct_ButtonMessage>();
    UI_Struct_ButtonMessage Msg;
    int MessageListCount;

    /// <summary>
    /// Called before any SendMessage target, with MessagePar as its argument.
    /// </summary>
    public OnEventObject MessageEvent;
    public object MessagePar;

    /// <summary>
    /// Elapsed seconds in the delay and animation phases, zeroed by PlayStart and Reset.
    /// </summary>
    float delay_now;
    float time_now;

    float time_delta = 1f / 60f;

    float realtime;
    /// <summary>
    /// Equal to 1/Duration, which is positive infinity for a Duration of 0; PlayAnime uses progress
    /// 1 instead whenever Duration is 0 or less.
    /// </summary>
    float animetime;

    bool Forward = true;

    /// <summary>
    /// Vct holds the scale last written; Vct_Forward and Vct_Reverse are where the forward and
    /// reverse blends start.
    /// </summary>
    Vector3 Vct = Vector3.zero;
    Vector3 Vct_Forward = Vector3.zero;
    Vector3 Vct_Reverse = Vector3.zero;


    /// <summary>
    /// With Vct at From, a first PlayForward without reset grows from From to To. A first
    /// PlayReverse without reset starts and ends at From.
    /// </summary>
    void Awake()
    {
        if (Delay < 0) Delay = 0;
        if (Duration < 0) Duration = 0;

        GetMessageListCount();
        GetTweenListCount();

        Vct = From;

        Reset();
    }

    /// <summary>
    /// Turns the component off when there are no targets to drive.
    /// </summary>
    void OnEnable()
    {
        if (GetTweenListCount() <= 0)
        {
            if (this != null) enabled = false;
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

    /// <summary>
    /// No duplicate check is made, so adding the same pair twice sends the message twice.
    /// </summary>
    public void AddEventReceiverList(GameObject fun_target, string fun_name, object fun_par)
    {
        UI_Struct_ButtonMessage temp_msg = new UI_Struct_ButtonMessage();
        temp_msg.m_eventReceiver = fun_target;
        temp_msg.m_callWhenFinished = fun_name;
        temp_msg.m_par = fun_par;
        MessageList.Add(temp_msg);
    }


    /// <summary>
    /// The loop runs backward so removals do not skip entries. All entries matching both the target
    /// and the name go, regardless of parameter.
    /// </summary>
    public void RemoveEventReceiverList(GameObject fun_target, string fun_name)
    {
        int msg_count = GetMessageListCount();
        if (msg_count > 0)
        {
            for (int i = msg_count - 1; i >= 0; i--)
            {
                if (MessageList[i].m_eventReceiver == fun_target)
                {
                    if (MessageList[i].m_callWhenFinished == fun_name)
                    {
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

    #region _ PLAY

    /// <summary>
    /// Arguments persist in the fields after this call, so a later PlayForward or PlayReverse
    /// reuses the same Duration, Delay and receiver.
    /// </summary>
    public void Play(bool isForward, bool resetOnPlay, float _duration, float _delay, GameObject _eventReceiver, string _callWhenFinished, object _parameter)
    {
        Duration = _duration;
        Delay = _delay;
        eventReceiver = _eventReceiver;
        callWhenFinished = _callWhenFinished;
        parameter = _parameter;

        // Reset starts from the fixed endpoints; InitContinueData starts from the scale currently
        // applied.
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

    public void Play(bool isForward)
    {
        InitContinueData();
        PlayStart(isForward);
    }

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

    #endregion

    /// <summary>
    /// Also called at each loop end, so a looping tween started from a midpoint continues its later
    /// cycles from From or To.
    /// </summary>
    public void Reset()
    {
        animetime = 1f / Duration;

        delay_now = 0;
        time_now = 0;

        Vct_Forward = From;
        Vct_Reverse = To;
    }

    /// <summary>
    /// Example: a tween stopped at scale 0.6 and played forward goes from 0.6 to To over the whole
    /// Duration, because time_now restarts at 0.
    /// </summary>
    void InitContinueData()
    {
        Vct_Forward = Vct;
        Vct_Reverse = Vct;
    }

    /// <summary>
    /// Sets the direction and restarts the timers. With no targets it disables the component and
    /// notifies listeners right away.
    /// </summary>
    void PlayStart(bool _Forward)
    {
        Forward = _Forward;

        delay_now = 0;
        time_now = 0;
        animetime = 1f / Duration;

        if (GetTweenListCount() > 0)
        {
            // For zero or negative Duration Update is called once, and the end value is applied
            // and listeners notified once Delay is met. With a positive Delay the component stays
            // enabled to count it.
            if (Duration <= 0)
            {
                if (this != null) enabled = Delay > 0;
                Duration = 0;
                Update();
            }
            else
            {
                if (this != null) enabled = true;
                // The immediate Update shows progress 0 (or counts a delay step) without waiting a
                // frame.
                Update();
            }
        }
        else
        {
            if (this != null) enabled = false;
            if (DisableWhenFinsh) SetDisable();
            SendMessageEvent();
        }
    }

    /// <summary>
    /// Example: with Duration 0.3, Delay 0 and 0.1 s steps, frames apply progress 0, about 0.33 and
    /// 0.67, then the next frame clamps time_now to 0.3, writes To and notifies.
    /// </summary>
    void Update()
    {
        if (IgnoreTimeScale) time_delta = RealTime.deltaTime;
        else time_delta = Time.deltaTime;

        if (delay_now >= Delay)
        {
            // The frame is drawn at the current time_now before the step is added.
            if (time_now < Duration)
            {
                PlayAnime();
                time_now += time_delta;
            }
            else
            {
                // Clamping ensures the final write uses progress exactly 1.
                time_now = Duration;
                PlayAnime();

                if (Loop) Reset();
                else
                {
                    if (this != null) enabled = false;
                    if (DisableWhenFinsh) SetDisable();
                }

                // In the same Update as the final write, so the end scale is replaced before it is
                // rendered.
                if (ResetWhenFinsh)
                {
                    if (Forward) SetAnime(Vct = From);
                    else SetAnime(Vct = To);
                }

                SendMessageEvent();
            }
        }
        else
        {
            // While waiting, the targets keep whatever scale they had.
            delay_now += time_delta;
        }
    }






    /// <summary>
    /// Computes progress p between 0 and 1 from time_now, applies the chosen easing and optionally
    /// AnimeCurve, then blends. Forward runs go from Vct_Forward toward To; reverse runs go from
    /// Vct_Reverse toward From.
    /// </summary>
    void PlayAnime()
    {
        if (Forward)
        {
            if (UseAnimeCurve)
            {
                // A Duration of 0 or less jumps straight to p = 1.
                if (Duration <= 0) realtime = 1;
                else realtime = animetime * time_now;

                if (method != Method.Linear)
                {
                    if (method == Method.BounceIn)
                    {
                        realtime = BounceLogic(realtime);
                    }
                    else if (method == Method.BounceOut)
                    {
                        // At p = 0.25, BounceLogic(0.75) is 0.9375, so BounceOut gives 0.0625.
                        realtime = 1 - BounceLogic(1 - realtime);
                    }
                }

                Vct = Vct_Forward + (To - Vct_Forward) *
                            AnimeCurve.Evaluate(realtime);
            }
            else
            {
                if (Duration <= 0) realtime = 1;
                else realtime = time_now / Duration;

                if (method != Method.Linear)
                {
                    if (method == Method.BounceIn)
                    {
                        realtime = BounceLogic(realtime);
                    }
                    else if (method == Method.BounceOut)
                    {
                        realtime = 1 - BounceLogic(1 - realtime);
                    }
                }

                // Example: with Vct_Forward (1,1,1), To (2,2,2) and p 0.765625 (BounceIn at 0.5),
                // the result is (1.765625,1.765625,1.765625).
                Vct = Vct_Forward + (To - Vct_Forward) * realtime;
            }

            // Tracks the current scale as the start point for the opposite direction.
            Vct_Reverse = Vct;
            SetAnime(Vct);
        }
        else
        {
            if (UseAnimeCurve)
            {
                if (Duration <= 0) realtime = 1;
                else realtime = animetime * time_now;

                if (method != Method.Linear)
                {
                    if (method == Method.BounceIn)
                    {
                        realtime = BounceLogic(realtime);
                    }
                    else if (method == Method.BounceOut)
                    {
                        realtime = 1 - BounceLogic(1 - realtime);
                    }
                }

                Vct = Vct_Reverse - (Vct_Reverse - From) *
                            AnimeCurve.Evaluate(realtime);
            }
            else
            {
                if (Duration <= 0) realtime = 1;
                else realtime = time_now / Duration;

                if (method != Method.Linear)
                {
                    if (method == Method.BounceIn)
                    {
                        realtime = BounceLogic(realtime);
                    }
                    else if (method == Method.BounceOut)
                    {
                        realtime = 1 - BounceLogic(1 - realtime);
                    }
                }

                // Shrinks from Vct_Reverse toward From by the eased fraction.
                Vct = Vct_Reverse - (Vct_Reverse - From) * realtime;
            }

            Vct_Forward = Vct;
            SetAnime(Vct);
        }
    }

    /// <summary>
    /// Piecewise parabolas that stay in 0..1: each piece reaches 1 at its right boundary, the lower
    /// pieces bottom out at 0.75, 0.9375 and 0.984375, and input 1 returns 1.
    /// </summary>
    float BounceLogic(float val)
    {
        if (val < 0.363636f)
        {
            val = (7.5625f * val * val);
        }
        else if (val < 0.727272f)
        {
            float privot = 7.5625f;
            float temp = val - (0.545454f);
            val = temp;
            val = (privot * temp * val + 0.75f);
        }
        else if (val < 0.90909f)
        {
            float privot = 7.5625f;
            float temp = val - (0.818181f);
            val = temp;
            val = (privot * temp * val + 0.9375f);
        }
        else
        {
            float privot = 7.5625f;
            float temp = val - (0.9545454f);
            val = temp;
            val = (privot * temp * val + 0.984375f);
        }
        return val;
    }

    /// <summary>
    /// Applies one scale to each non-null listed target.
    /// </summary>
    void SetAnime(Vector3 v)
    {
        if (TweenTransformListCount > 0)
        {
            for (int i = 0; i < TweenTransformListCount && i < TweenTransformList.Count; i++)
            {
                Trans = TweenTransformList[i];
                if (Trans != null)
                {
                    Trans.localScale = v;
                }
            }
        }
    }

    /// <summary>
    /// Sets each listed target's GameObject inactive, using the same bound as SetAnime.
    /// </summary>
    void SetDisable()
    {
        if (TweenTransformListCount > 0)
        {
            for (int i = 0; i < TweenTransformListCount && i < TweenTransformList.Count; i++)
            {
                Trans = TweenTransformList[i];
                if (Trans != null)
                {
                    Trans.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Runs the three notification channels in order: delegate, single receiver, then the list. A
    /// missing method on a target produces no error under DontRequireReceiver.
    /// </summary>
    void SendMessageEvent()
    {

        if (MessageEvent != null) MessageEvent(MessagePar);

        if ((eventReceiver != null) && callWhenFinished != null)
        {
            if (parameter == null)
                eventReceiver.SendMessage(callWhenFinished, gameObject, SendMessageOptions.DontRequireReceiver);
            else
                eventReceiver.SendMessage(callWhenFinished, parameter, SendMessageOptions.DontRequireReceiver);
        }

        if (GetMessageListCount() > 0)
        {
            // The loop walks a copy of the list, so receivers may change MessageList from
            // inside their callback.
            UI_Struct_ButtonMessage[] msgs = MessageList.ToArray();
            for (int i = 0; i < msgs.Length; i++)
            {
                Msg = msgs[i];
                // An entry without a receiver or a method name is ignored.
                if (Msg.m_eventReceiver != null && Msg.m_callWhenFinished != null)
                {
                    Msg.m_eventReceiver.SendMessage(Msg.m_callWhenFinished, Msg.m_par, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
    }
}
