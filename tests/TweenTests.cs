/*
 * Drives each tween component on a new target and reads the tweened value as one float, so one
 * test body covers alpha, panel alpha, position, rotation, scale and sprite size. The tweens are
 * held as dynamic so the same calls bind to each class at run time. From and To, whose type
 * differs by class, are set by reflection. Time advances with Wait or Engine.Frame, and some tests
 * set Time.timeScale to 0 to show which tweens ignore it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The six From/To tweens share their rules, each in its own copy of the code, so each rule is
// played on each of them; then the label count and the shake.
public class TweenTests : GameTest
{
    /// <summary>
    /// Keeps every parameter its Done method receives, in order, so tests can compare what was sent
    /// and how often.
    /// </summary>
    class Receiver : MonoBehaviour
    {
        public readonly List<object> got = new List<object>();
        void Done(object par) { got.Add(par); }
    }

    /// <summary>A listener that takes itself off the tween's list when told it finished.</summary>
    class Leaver : MonoBehaviour
    {
        /// <summary>
        /// Held as dynamic so one Leaver works with any tween class that has
        /// RemoveEventReceiverList.
        /// </summary>
        public dynamic tween;
        void Leave(object par) { tween.RemoveEventReceiverList(gameObject, "Leave"); }
    }

    /// <summary>A tween on a new target, with From 0 and To 100 in its own value type.</summary>
    class Rig
    {
        public dynamic tween;
        public GameObject target;
        /// <summary>
        /// Returns the tweened value as one float: alpha, sprite width, or the x of position,
        /// rotation or scale.
        /// </summary>
        public Func<float> read;
    }

    /// <summary>
    /// Adds the widget, panel or sprite that the Alpha, AlphaPanel and SpriteScale tweens drive;
    /// the other kinds tween the Transform, and their class is found by name in the Game assembly.
    /// </summary>
    static Rig Make(string kind)
    {
        GameObject go = new GameObject(kind);
        Rig rig = new Rig { target = go };
        switch (kind)
        {
            case "Alpha":
                UIWidget widget = go.AddComponent<UIWidget>();
                rig.tween = go.AddComponent<UITween_Alpha>();
                rig.tween.TweenWidgetList.Add(widget);
                rig.read = () => widget.alpha;
                break;
            case "AlphaPanel":
                UIPanel panel = go.AddComponent<UIPanel>();
                rig.tween = go.AddComponent<UITween_AlphaPanel>();
                rig.tween.TweenPanelList.Add(panel);
                rig.read = () => panel.alpha;
                break;
            case "SpriteScale":
                UISprite sprite = go.AddComponent<UISprite>();
                rig.tween = go.AddComponent<UITween_SpriteScale>();
                rig.tween.TweenTransformList.Add(sprite);
                rig.read = () => sprite.width;
                break;
            default:
                rig.tween = go.AddComponent(Type.GetType("UITween_" + kind + ", Game"));
                rig.tween.TweenTransformList.Add(go.transform);
                rig.read = () => kind == "Position" ? go.transform.localPosition.x : kind == "Rotate" ? go.transform.localEulerAngles.x : go.transform.localScale.x;
                break;
        }
        // From and To take the tween's own value type, so vector fields get 0 and 100 in every
        // component; Duration is one second.
        Set(rig.tween, "From", 0f);
        Set(rig.tween, "To", 100f);
        rig.tween.Duration = 1f;
        return rig;
    }

    static void Set(dynamic tween, string field, float value)
    {
        // The current value is read only to learn the field's type, then a float, Vector2 or
        // Vector3 with every component equal to value is written.
        object current = tween.GetType().GetField(field).GetValue(tween);
        object v = current is Vector3 ? new Vector3(value, value, value) : current is Vector2 ? (object)new Vector2(value, value) : value;
        tween.GetType().GetField(field).SetValue(tween, v);
    }

    /// <summary>
    /// The six tween classes each theory below runs on.
    /// </summary>
    public static readonly TheoryData<string> Kinds = new TheoryData<string> { "Alpha", "AlphaPanel", "Position", "Rotate", "Scale", "SpriteScale" };

    [Theory, MemberData(nameof(Kinds))]
    public void PlaysOverDurationAfterDelayAndNotifiesEveryListener(string kind)
    {
        Rig rig = Make(kind);
        Receiver receiver = new GameObject("Receiver").AddComponent<Receiver>();
        object message = null;
        rig.tween.MessageEvent = (OnEventObject)(par => message = par);
        rig.tween.MessagePar = "fade";
        Leaver leaver = new GameObject("Leaver").AddComponent<Leaver>();
        leaver.tween = rig.tween;
        // The Leaver is listed before the receiver and removes itself while being notified; the
        // receiver is still reached, and the Gone entry, removed before play, gets nothing.
        rig.tween.AddEventReceiverList(leaver.gameObject, "Leave", null);
        rig.tween.AddEventReceiverList(receiver.gameObject, "Done", 7);
        rig.tween.AddEventReceiverList(receiver.gameObject, "Gone", 8);
        rig.tween.RemoveEventReceiverList(receiver.gameObject, "Gone");
        // With time scale at 0 the tween still moves below, so with these Play arguments it runs
        // on real time.
        Time.timeScale = 0f;

        float before = rig.read();
        rig.tween.Play(true, true, 1f, 0.5f, receiver.gameObject, "Done");
        // Nothing moves during the 0.5 second delay; at one second, halfway through the one second
        // run, the value is near 50.
        Wait(0.45f);
        Assert.Equal(before, rig.read());
        Wait(0.55f);
        Assert.InRange(rig.read(), 45f, 55f);
        Assert.Null(message);
        Wait(0.55f);
        // At the end the value lands exactly on To, and only then does MessageEvent get
        // MessagePar.
        Assert.Equal(100f, rig.read());
        Assert.Equal("fade", message);
        // The receiver given to Play gets the target object, then the listed Done entry gets its
        // 7.
        Assert.Equal(new object[] { rig.target, 7 }, receiver.got);
    }

    [Theory, MemberData(nameof(Kinds))]
    public void ContinuesFromTheShownValueOrResetsToTheStart(string kind)
    {
        Rig rig = Make(kind);
        rig.tween.Play(true, true);
        Wait(0.5f);
        float half = rig.read();
        // Playing backwards continues from the shown value without a jump: half a second later it
        // is near half of that value, and it ends on From, 0.
        rig.tween.Play(false);
        Assert.Equal(half, rig.read(), 3);
        Wait(0.5f);
        Assert.InRange(rig.read(), half * 0.4f, half * 0.6f);
        Wait(0.55f);
        Assert.Equal(0f, rig.read());

        // Backwards with reset starts at To, 100; forwards without reset from there stays at 100
        // because the value is already at the end.
        rig.tween.Play(false, true);
        Assert.Equal(100f, rig.read());
        rig.tween.Play(true, false);
        Assert.Equal(100f, rig.read());
        Wait(1.1f);
        Assert.Equal(100f, rig.read());
    }

    [Theory, MemberData(nameof(Kinds))]
    public void LoopsResetsWhenFinishedAndDisablesTheTargets(string kind)
    {
        Rig rig = Make(kind);
        int ends = 0;
        rig.tween.MessageEvent = (OnEventObject)(par => ends++);
        rig.tween.Loop = true;
        rig.tween.Play(true, true);
        // Looping runs of one second over 2.1 seconds finish twice and restart from From, so 0.1
        // seconds in the value is at most 15.
        Wait(2.1f);
        Assert.Equal(2, ends);
        Assert.InRange(rig.read(), 0f, 15f);

        rig.tween.Loop = false;
        // ResetWhenFinsh puts the value back to From after the finish, and Play(true) without
        // reset then starts there, still 0.
        rig.tween.ResetWhenFinsh = true;
        rig.tween.Play(true, true);
        Wait(1.1f);
        Assert.Equal(3, ends);
        Assert.Equal(0f, rig.read());
        rig.tween.Play(true);
        Assert.Equal(0f, rig.read());

        rig.tween.ResetWhenFinsh = false;
        // The third true disables the targets at the end: the target is active while playing and
        // inactive once the value reaches 100.
        rig.tween.Play(true, true, true);
        Assert.True(rig.target.activeSelf);
        Wait(1.1f);
        Assert.Equal(100f, rig.read());
        Assert.False(rig.target.activeSelf);
    }

    [Theory, MemberData(nameof(Kinds))]
    public void BounceMethodsAndTheCurveShapeTheProgress(string kind)
    {
        Rig rig = Make(kind);
        Type method = rig.tween.method.GetType();
        // At half time BounceIn has covered about three quarters of the way and BounceOut about a
        // quarter.
        rig.tween.method = (dynamic)Enum.Parse(method, "BounceIn");
        rig.tween.Play(true, true);
        Wait(0.5f);
        Assert.InRange(rig.read(), 74f, 79f);

        rig.tween.method = (dynamic)Enum.Parse(method, "BounceOut");
        rig.tween.Play(true, true);
        Wait(0.5f);
        Assert.InRange(rig.read(), 21f, 26f);

        rig.tween.method = (dynamic)Enum.Parse(method, "Linear");
        rig.tween.UseAnimeCurve = true;
        // The curve is flat at both ends, so a quarter of the way gives 3 × 0.25² − 2 × 0.25³ =
        // 0.15625, about 15.6.
        rig.tween.AnimeCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 0f), new Keyframe(1f, 1f, 0f, 0f));
        rig.tween.Play(true, true);
        Wait(0.25f);
        Assert.InRange(rig.read(), 14f, 17.5f);
    }

    [Theory, MemberData(nameof(Kinds))]
    public void NoDurationLandsOnTheEndOnceTheDelayIsOver(string kind)
    {
        Rig rig = Make(kind);
        int ends = 0;
        rig.tween.MessageEvent = (OnEventObject)(par => ends++);
        // Zero duration: nothing happens until the 0.5 second delay ends, then the value jumps to
        // 100 and the finish fires once.
        rig.tween.Play(true, true, 0f, 0.5f);
        Wait(0.4f);
        Assert.Equal(0, ends);
        Wait(0.2f);
        Assert.Equal(100f, rig.read());
        Assert.Equal(1, ends);
    }

    [Theory, MemberData(nameof(Kinds))]
    public void AnEmptyTargetListNotifiesAtOnceAndScaledTimeCanHoldIt(string kind)
    {
        Rig rig = Make(kind);
        int ends = 0;
        rig.tween.MessageEvent = (OnEventObject)(par => ends++);
        // With IgnoreTimeScale off and time scale 0, a full second passes with no progress and no
        // finish.
        rig.tween.IgnoreTimeScale = false;
        Time.timeScale = 0f;
        rig.tween.Play(true, true);
        Wait(1.1f);
        Assert.Equal(0, ends);
        Assert.Equal(0f, rig.read());

        ((System.Collections.IList)rig.tween.GetType().GetField(kind == "Alpha" ? "TweenWidgetList" : kind == "AlphaPanel" ? "TweenPanelList" : "TweenTransformList").GetValue(rig.tween)).Clear();
        // With an empty target list, Play finishes at once even though time is stopped, and the
        // component disables itself.
        rig.tween.Play(true, true);
        Assert.Equal(1, ends);
        Assert.False(rig.tween.enabled);
    }

    [Fact]
    public void LabelCountLandsOnTheEndValueEitherWay()
    {
        UILabel label = new GameObject("Count").AddComponent<UILabel>();
        UITween_LabelCount count = label.gameObject.AddComponent<UITween_LabelCount>();
        Receiver receiver = new GameObject("Receiver").AddComponent<Receiver>();

        // The text changes only every UpdateFrame + 1 frames, and may group digits.
        count.UsingAmountFormat = true;
        count.To = 6000;
        count.Play(true, true, 1f, 0f);
        Wait(2 / 60f);
        Assert.Equal("0", label.text);
        Wait(2 / 60f);
        Assert.Equal("300", label.text);
        Wait(1f);
        // After the second the count lands on 6000, written with a space between the thousands
        // because grouping is on.
        Assert.Equal("6 000", label.text);

        count.UsingAmountFormat = false;
        count.TextBegin = "Point ";
        count.From = 10;
        count.To = 0;
        // Counting down from 10 to 0 ends on "Point 0", and the receiver gets "down" once.
        count.Play(true, true, 1f, 0f, receiver.gameObject, "Done", "down");
        Wait(1.05f);
        Assert.Equal("Point 0", label.text);
        Assert.Equal(new object[] { "down" }, receiver.got);
        // Backwards counts up from 0 to 10 and passes about 5 halfway.
        count.Play(false, true, 1f, 0f);
        Wait(0.5f);
        Assert.InRange(int.Parse(label.text.Substring(6)), 4, 6);
        Wait(0.55f);
        Assert.Equal("Point 10", label.text);

        count.ResetWhenFinsh = true;
        // With reset on, a zero-length count ends at once and puts the text back to From, "Point
        // 10".
        count.Play(true, true, 0f, 0f);
        Assert.Equal("Point 10", label.text);

        count.ResetWhenFinsh = false;
        Leaver leaver = new GameObject("Leaver").AddComponent<Leaver>();
        leaver.tween = count;
        count.AddEventReceiverList(leaver.gameObject, "Leave", null);
        count.AddEventReceiverList(receiver.gameObject, "Done", "listed");
        count.Play(true, true, 0f, 0.5f);
        Wait(0.6f);
        Assert.Equal("Point 0", label.text);
        count.Label = null;
        count.Play(true, true);
        // The receiver passed with "down" is kept for later plays that name none, so every finish
        // sends "down", followed by "listed" once that entry is added. The Leaver removing itself
        // does not stop the list, and with Label null, Play still finishes at once and notifies
        // both.
        Assert.Equal(new object[] { "down", "down", "down", "down", "listed", "down", "listed" }, receiver.got);
    }

    [Fact]
    public void ShakeMovesAboutTheRestingPlaceThenReturns()
    {
        GameObject go = new GameObject("Shaken");
        go.transform.localPosition = new Vector3(10f, 20f, 3f);
        UITween_Shake shake = go.AddComponent<UITween_Shake>();
        Receiver receiver = new GameObject("Receiver").AddComponent<Receiver>();
        // Duration 0.5 seconds after a 0.2 second delay, so the object stays at rest for the first
        // 0.15 seconds.
        shake.Play(true, 0.5f, 0.2f, receiver.gameObject, "Done");
        Wait(0.15f);
        Assert.Equal(new Vector3(10f, 20f, 3f), go.transform.localPosition);
        bool moved = false;
        for (int i = 0; i < 20; i++)
        {
            Engine.Frame();
            Vector3 p = go.transform.localPosition;
            // While shaking, x and y stay between 3 below and 2.7 above the resting place, and
            // they move at least once in twenty frames.
            Assert.InRange(p.x, 7f, 12.7f);
            Assert.InRange(p.y, 17f, 22.7f);
            moved |= p != new Vector3(10f, 20f, 3f);
        }
        Assert.True(moved);
        Wait(0.5f);
        // At the end the object is back exactly at rest and the receiver gets the shaken object.
        Assert.Equal(new Vector3(10f, 20f, 3f), go.transform.localPosition);
        Assert.Equal(new object[] { go }, receiver.got);

        shake.Loop = true;
        // Looping runs of 0.5 seconds over 1.1 seconds notify twice more, making 3; the receiver
        // from the first Play is kept.
        shake.Play(true, 0.5f, 0f);
        Wait(1.1f);
        Assert.Equal(3, receiver.got.Count);

        shake.Loop = false;
        // Zero duration after a 0.5 second delay finishes once, making 4.
        shake.Play(true, 0f, 0.5f);
        Wait(0.6f);
        Assert.Equal(4, receiver.got.Count);
    }
}
