// Replacement for the NGUI interface library, written from src/'s calls: only the members src/
// uses. There is no drawing: widgets keep their values, and the host sends what NGUI's camera would
// (OnPress, OnClick) to the object at a path.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int width = 100;
    public int height = 100;
    public float alpha { get { return color.a; } set { color.a = value; } }
}

public class UILabel : UIWidget
{
    public string text = "";
    public bool applyGradient;
}

public class UISprite : UIWidget
{
    public string spriteName;
}

public class UIPanel : MonoBehaviour
{
    public float alpha = 1f;
    public bool showInPanelTool = true;
}

public class UICamera : MonoBehaviour
{
    public enum EventType { World_3D, UI_3D, World_2D, UI_2D }
    public EventType eventType = EventType.UI_3D;
    public bool debug;
    public bool stickyTooltip = true;
    public bool useKeyboard = true;
    public bool useController = true;
    public float tooltipDelay = 1f;
    public float rangeDistance = -1f;
    public float touchDragThreshold = 40f;
    public float touchClickThreshold = 40f;
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void VoidEvent();
    public delegate void ObjectEvent(object par);

    public VoidDelegate onClick;
    public VoidEvent onClickVoidEvent;
    public ObjectEvent onClickObjectEvent;
    public VoidEvent onPressVoidEvent;
    public object parameter;

    void OnClick()
    {
        if (onClick != null) onClick(gameObject);
        if (onClickVoidEvent != null) onClickVoidEvent();
        if (onClickObjectEvent != null) onClickObjectEvent(parameter);
    }

    void OnPress(bool isPressed)
    {
        if (isPressed && onPressVoidEvent != null) onPressVoidEvent();
    }
}

public class UIButtonMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;

    void OnClick()
    {
        if (target != null && functionName != null) target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
    }
}

public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;
    public bool repositionNow;

    /// <summary>Lays the active children out cellWidth apart along x.</summary>
    void Update()
    {
        if (!repositionNow) return;
        repositionNow = false;
        int x = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            // Places active children along x only, in child order, keeping their y and z; NGUI's
            // UIGrid also lays out rows or columns using cellHeight and maxPerLine.
            if (t.gameObject.activeSelf) t.localPosition = new Vector3(cellWidth * x++, t.localPosition.y, t.localPosition.z);
        }
    }
}

public static class RealTime
{
    public static float deltaTime { get { return Time.unscaledDeltaTime; } }
}

/// <summary>Plays from `from` to `to` over duration after delay, then sends callWhenFinished to eventReceiver.</summary>
public abstract class UITweener : MonoBehaviour
{
    public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn, BounceOut }
    public enum Style { Once, Loop, PingPong }

    public Method method;
    public Style style;
    public bool ignoreTimeScale = true;
    public float delay;
    public float duration = 1f;
    public int tweenGroup;
    public GameObject eventReceiver;
    public string callWhenFinished;

    float factor;
    float waited;
    bool forward = true;

    public void ResetToBeginning()
    {
        factor = forward ? 0f : 1f;
        waited = 0f;
        OnUpdate(factor);
    }

    public void Play(bool forward)
    {
        this.forward = forward;
        waited = 0f;
        enabled = true;
    }

    void Update()
    {
        float delta = ignoreTimeScale ? RealTime.deltaTime : Time.deltaTime;
        if (waited < delay)
        {
            waited += delta;
            return;
        }
        // Progress is always linear and stops after one pass, because method and style are never
        // read here; NGUI's UITweener eases the factor by method and repeats for Loop and
        // PingPong.
        factor += (forward ? 1f : -1f) * (duration > 0f ? delta / duration : 1f);
        factor = factor < 0f ? 0f : factor > 1f ? 1f : factor;
        OnUpdate(factor);
        if (factor == (forward ? 1f : 0f))
        {
            enabled = false;
            if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished)) eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
        }
    }

    protected abstract void OnUpdate(float factor);
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;
    protected override void OnUpdate(float factor)
    {
        UIWidget widget = gameObject.GetComponent<UIWidget>();
        if (widget != null) widget.alpha = from + (to - from) * factor;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;
    protected override void OnUpdate(float factor) { transform.localPosition = from + (to - from) * factor; }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;
    protected override void OnUpdate(float factor) { transform.localScale = from + (to - from) * factor; }
}
