/*
 * Rotates every Transform in TweenTransformList by writing localEulerAngles that move from one
 * Vector3 to another over Duration seconds, then notifies listeners. A Play overload, PlayForward
 * or PlayReverse stores its arguments and picks the start points, either through Reset (From and
 * To) or InitContinueData (the current value). It then hands off to PlayStart, which enables the
 * component and runs the first Update at once. Each Update counts down Delay, then advances
 * time_now and calls PlayAnime, which turns elapsed time into eased progress and writes the
 * blended angles through SetAnime. At the end the tween loops or stops, and SendMessageEvent
 * reports to the delegate, the single receiver and the receiver list.
 */
using System.Collections.Generic;

using UnityEngine;


public class UITween_Rotate : MonoBehaviour
{

    /// <summary>
    /// When set, the eased progress goes through AnimeCurve.Evaluate before blending; otherwise the
    /// eased progress is the blend factor itself.
    /// </summary>
    public bool UseAnimeCurve;
    public float Duration;
    public float Delay;
    public int TweenGroup;
    /// <summary>
    /// When set, the end of a run calls Reset, so the next frame starts again from the endpoints
    /// after Delay counts down again; listeners are notified at the end of every cycle.
    /// </summary>
    public bool Loop;
    /// <summary>
    /// When set, the targets snap back to the start value of the direction just played: From after
    /// a forward run, To after a reverse run.
    /// </summary>
    public bool ResetWhenFinsh;
    /// <summary>
    /// Only the Play overloads that take _DisableWhenFinsh change this, and the value then stays in
    /// force for later plays.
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
    /// The setter swaps in the caller's list object, so later Add and Remove calls edit that list.
    /// </summary>
    public List<UI_Struct_ButtonMessage> eventReceiverList
    {
        set { MessageList = value; }
        get { return MessageList; }
    }

    /// <summary>
    /// The default curve rises from 0 at time 0 to 1 at time 1, with slope 1 at both keys, so it
    /// leaves progress essentially unchanged.
    /// </summary>
    public AnimationCurve AnimeCurve= 
        new AnimationCurve(new Keyframe[] { new Keyframe(0, 0, 0, 1), new Keyframe(1, 1, 1, 0) });

    /// <summary>
    /// These are Euler degrees and each component is blended on its own. From (0,0,0) and To
    /// (0,0,360) turn the targets a full circle about Z, passing (0,0,180) halfway through a linear
    /// run.
    /// </summary>
    public Vector3 From = Vector3.zero;
    public Vector3 To = Vector3.zero;

    /// <summary>
    /// When true, each step uses RealTime.deltaTime instead of Time.deltaTime. Time.deltaTime
    /// follows Time.timeScale, so with this false a timeScale of 0 freezes both the delay and the
    /// tween.
    /// </summary>
    public bool IgnoreTimeScale = true;



    /// <summary>
    /// This is the single SendMessage target. When parameter is null, the tween's own GameObject is
    /// sent as the argument.
    /// </summary>
    public GameObject eventReceiver;
    public string callWhenFinished;

    [HideInInspector]
    public object parameter;

    public List<Transform> TweenTransformList = new List<Transform>();
    Transform Trans;
    /// <summary>
    /// Cached copy of TweenTransformList.Count, refreshed in Awake, OnEnable and PlayStart.
    /// SetAnime stops at the smaller of this and the live count, so targets added after a play
    /// starts are not driven until the next refresh.
    /// </summary>
    int TweenTransformListCount;

    private List<UI_Struct_ButtonMessage> MessageList = new List<UI_Struct_ButtonMessage>();
    UI_Struct_ButtonMessage Msg;
    int MessageListCount;

    /// <summary>
    /// Invoked first in SendMessageEvent, with MessagePar as its argument.
    /// </summary>
    public OnEventObject MessageEvent;
    public object MessagePar;

    /// <summary>
    /// Seconds counted during the delay phase and the animation phase; both PlayStart and Reset set
    /// them to zero.
    /// </summary>
    float delay_now;
    float time_now;

    float time_delta = 1f / 60f;

    float realtime;
    /// <summary>
    /// Holds 1/Duration, which is positive infinity when Duration is 0. PlayAnime never multiplies
    /// by it in that case, because it forces progress to 1 when Duration is 0 or less.
    /// </summary>
    float animetime;

    bool Forward = true;

    /// <summary>
    /// Vct is the last value written to the targets. Vct_Forward and Vct_Reverse are the starting
    /// points of the forward and reverse blends.
    /// </summary>
    Vector3 Vct = Vector3.zero;
    Vector3 Vct_Forward = Vector3.zero;
    Vector3 Vct_Reverse = Vector3.zero;


    /// <summary>
    /// Because Vct starts at From, a first PlayForward without reset runs from From to To. A first
    /// PlayReverse without reset has both ends at From and does not move.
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
    /// With no targets the component switches itself off, so Update never runs over an empty list.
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
    /// Entries are appended without a duplicate check, so the same target and method added twice
    /// are called twice at each finish.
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
    /// The loop walks backward so that RemoveAt does not shift entries still to be checked. Every
    /// entry matching both the target and the method name is removed, whatever its parameter.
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
    /// Each overload writes its arguments into the fields, where they stay for later plays. For
    /// example, an eventReceiver set here is still notified after a later PlayForward. Negative
    /// values are not clamped here; PlayStart turns a Duration of 0 or less into an immediate jump.
    /// </summary>
    public void Play(bool isForward, bool resetOnPlay, float _duration, float _delay, GameObject _eventReceiver, string _callWhenFinished, object _parameter)
    {
        Duration = _duration;
        Delay = _delay;
        eventReceiver = _eventReceiver;
        callWhenFinished = _callWhenFinished;
        parameter = _parameter;

        // true starts from From (forward) or To (reverse); false continues from the current value.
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
    /// Restores the fixed start points and clears the timers. It also runs at each loop end, so a
    /// looping tween restarts from its endpoints even if it was first played from a midpoint.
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
    /// If a tween is interrupted at (0,0,40) and then played in reverse, it blends from 40° back to
    /// From over the full Duration, because time_now restarts at 0.
    /// </summary>
    void InitContinueData()
    {
        Vct_Forward = Vct;
        Vct_Reverse = Vct;
    }

    /// <summary>
    /// Clears the timers and recomputes animetime from the current Duration. With an empty target
    /// list, it finishes and notifies listeners within this same call.
    /// </summary>
    void PlayStart(bool _Forward)
    {
        Forward = _Forward;

        delay_now = 0;
        time_now = 0;
        animetime = 1f / Duration;

        if (GetTweenListCount() > 0)
        {
            // For zero or negative Duration Update is called once by hand, and the tween jumps
            // straight to its end and notifies listeners once Delay is met. With a positive Delay
            // the component stays enabled to count it.
            if (Duration <= 0)
            {
                if (this != null) enabled = Delay > 0;
                Duration = 0;
                Update();
            }
            else
            {
                if (this != null) enabled = true;
                // Calling Update here applies the first step (progress 0, or one delay step) in
                // the same frame as the Play call.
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
    /// Example with Delay 0.5, Duration 1 and 0.1 s per frame: about five frames fill delay_now,
    /// the next ten apply progress 0, 0.1 … 0.9, and the following frame finds time_now at 1,
    /// applies the final value and finishes.
    /// </summary>
    void Update()
    {
        if (IgnoreTimeScale) time_delta = RealTime.deltaTime;
        else time_delta = Time.deltaTime;

        if (delay_now >= Delay)
        {
            // Progress is applied before time_now advances, so each frame shows the time reached
            // at the end of the previous frame.
            if (time_now < Duration)
            {
                PlayAnime();
                time_now += time_delta;
            }
            else
            {
                // Clamping makes the last frame land exactly on progress 1, even when the final
                // step overshoots.
                time_now = Duration;
                PlayAnime();

                if (Loop) Reset();
                else
                {
                    if (this != null) enabled = false;
                    if (DisableWhenFinsh) SetDisable();
                }

                // This runs in the same Update as the final PlayAnime, so the end value is
                // overwritten before the frame is drawn.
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
            // During the delay nothing is written, so the targets keep their previous angles.
            delay_now += time_delta;
        }
    }






    /// <summary>
    /// Turns time_now into progress p between 0 and 1, eases it, then blends. Forward runs go from
    /// Vct_Forward toward To; reverse runs go from Vct_Reverse toward From. The two branches differ
    /// only in whether AnimeCurve is applied.
    /// </summary>
    void PlayAnime()
    {
        if (Forward)
        {
            if (UseAnimeCurve)
            {
                // animetime*time_now equals time_now/Duration.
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
                        // BounceLogic(0.5) is 0.765625, so at p = 0.5 BounceIn gives 0.765625 and
                        // BounceOut gives 0.234375.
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

                Vct = Vct_Forward + (To - Vct_Forward) * realtime;
            }

            // Keeps the opposite start point on the value just written.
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

                // Example: at p = 0.25, with Vct_Reverse (0,0,90) and From zero, the result is
                // (0,0,67.5).
                Vct = Vct_Reverse - (Vct_Reverse - From) * realtime;
            }

            Vct_Forward = Vct;
            SetAnime(Vct);
        }
    }

    /// <summary>
    /// Maps 0..1 onto 0..1 with four parabolic pieces. It climbs to 1 near 0.3636, dips to 0.75 at
    /// 0.5455, returns to 1 near 0.7273, dips to 0.9375 at 0.8182, returns near 0.9091, dips to
    /// 0.984375 at 0.9545 and gives 1 for input 1.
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
    /// Writes the same angles to each listed target, skipping null entries rather than removing
    /// them.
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
                    Trans.localEulerAngles = v;
                }
            }
        }
    }

    /// <summary>
    /// Deactivates the GameObject of each non-null target, up to the same cached count as SetAnime.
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
    /// Listeners are notified in a fixed order: the delegate, then eventReceiver, then the list
    /// entries in the order they were added. With DontRequireReceiver, a target that lacks the
    /// named method is passed over without an error.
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
            // The loop walks a copy of the list, so a receiver may edit MessageList during its
            // callback.
            UI_Struct_ButtonMessage[] msgs = MessageList.ToArray();
            for (int i = 0; i < msgs.Length; i++)
            {
                Msg = msgs[i];
                // Entries that lack a target or a method name are skipped.
                if (Msg.m_eventReceiver != null && Msg.m_callWhenFinished != null)
                {
                    Msg.m_eventReceiver.SendMessage(Msg.m_callWhenFinished, Msg.m_par, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
    }
}
