/*
 * Exercises single components in isolation. Each test builds bare GameObjects, adds the component,
 * and drives it through SendMessage, property switches, or the Wait and Engine.Frame helpers. It
 * then checks the resulting transform, camera rect, collected lists or printed output. Time only
 * moves inside Wait or Engine.Frame, so checks made between those calls see the state frozen at
 * that point. Global settings such as Screen size, Screen.dpi and GameDataManager.isDebug are
 * assigned directly by the tests before the component reads them.
 */
using UnityEngine;
using Xunit;

// The components offered to the screens, added and played as a caller would.
public class ComponentTests : GameTest
{
    /// <summary>
    /// After 0.1 seconds of press the scale has reached 0.85 on x and y, while z stays at 1.
    /// </summary>
    [Fact]
    public void ButtonScaleShrinksOnPressAndReturnsOnReleaseOrDisable()
    {
        GameObject button = new GameObject("Button");
        UITween_ButtonScale scale = button.AddComponent<UITween_ButtonScale>();
        button.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        Wait(0.1f);
        Assert.Equal(new Vector3(0.85f, 0.85f, 1f), button.transform.localScale);
        button.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
        Wait(0.1f);
        Assert.Equal(Vector3.one, button.transform.localScale);

        button.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        Wait(0.05f);
        // Disabling halfway through the shrink must snap the scale straight back to one. The check
        // after a further 0.1 seconds shows that no tween carries on.
        scale.enabled = false;
        Assert.Equal(Vector3.one, button.transform.localScale);
        Wait(0.1f);
        Assert.Equal(Vector3.one, button.transform.localScale);
    }

    [Fact]
    public void ViewportFitsItsCameraBetweenTwoCorners()
    {
        Screen.width = 1000;
        Screen.height = 800;
        GameObject source = new GameObject("Main") { tag = "MainCamera" };
        source.AddComponent<Camera>().orthographicSize = 4f;
        GameObject corners = new GameObject("Corners");
        GameObject topLeft = new GameObject("TopLeft"), bottomRight = new GameObject("BottomRight");
        topLeft.transform.parent = bottomRight.transform.parent = corners.transform;
        topLeft.transform.localPosition = new Vector3(-4f, 1f, 0f);
        bottomRight.transform.localPosition = new Vector3(-2f, -2f, 0f);

        Camera camera = new GameObject("View").AddComponent<Camera>();
        UIViewport viewport = camera.gameObject.AddComponent<UIViewport>();
        viewport.topLeft = topLeft.transform;
        viewport.bottomRight = bottomRight.transform;
        viewport.fullSize = 2f;
        // With the MainCamera-tagged camera at size 4 on 1000 by 800 pixels, the view spans x -5
        // to 5 and y -4 to 4. The corners then give x (-4+5)/10 = 0.1, y (-2+4)/8 = 0.25, width
        // 2/10 = 0.2 and height 3/8 = 0.375. The size becomes fullSize 2 × 0.375 = 0.75.
        Engine.Frame();
        Assert.Equal(new Rect(0.1f, 0.25f, 0.2f, 0.375f), camera.rect);
        Assert.Equal(0.75f, camera.orthographicSize);
    }

    /// <summary>
    /// Builds the root inactive so that UICameraList is filled before activation runs the manager's
    /// startup. That startup reads the Screen.dpi set just above.
    /// </summary>
    static UI_Root_Manager Root(float dpi, UICamera camera)
    {
        Screen.dpi = dpi;
        GameObject root = new GameObject("UI_Root");
        root.SetActive(false);
        UI_Root_Manager manager = root.AddComponent<UI_Root_Manager>();
        manager.UICameraList.Add(camera);
        root.SetActive(true);
        return manager;
    }

    /// <summary>
    /// Only the 320 dpi screen changes the click threshold, from 40 to 104. The manager ends
    /// disabled after its startup, which is why the next test re-enables it before using its
    /// switches.
    /// </summary>
    [Fact]
    public void RootRaisesTheClickThresholdOnlyOnDenseScreens()
    {
        UICamera normal = new GameObject("Camera").AddComponent<UICamera>();
        Root(160f, normal);
        Assert.Equal(40f, normal.touchClickThreshold);
        UICamera dense = new GameObject("Camera").AddComponent<UICamera>();
        UI_Root_Manager manager = Root(320f, dense);
        Assert.Equal(104f, dense.touchClickThreshold);
        Assert.False(manager.enabled);
    }

    [Fact]
    public void RootEditorSwitchesGatherAndSetUpItsChildren()
    {
        UI_Root_Manager manager = Root(96f, null);
        GameObject child = new GameObject("Child");
        child.transform.parent = manager.transform;
        child.SetActive(false);
        child.AddComponent<Camera>();
        UICamera events = child.AddComponent<UICamera>();
        events.eventType = UICamera.EventType.World_2D;
        BoxCollider box = child.AddComponent<BoxCollider>();
        UIPanel panel = child.AddComponent<UIPanel>();

        // Both switches are consumed in the next frame. The UICameraList, which held the null
        // passed to Root, ends holding only the child's UICamera, so gathering replaces the lists
        // rather than appending. It also picks up components on a child that is inactive.
        manager.enabled = true;
        manager.GetComponentNow = true;
        // Set before the frame so that the setup pass records 320 as MainCameraWidth.
        Screen.width = 320;
        manager.SetComponentNow = true;
        Engine.Frame();
        Assert.False(manager.GetComponentNow);
        Assert.Single(manager.CameraList);
        Assert.Equal(new[] { events }, manager.UICameraList);
        Assert.False(events.useKeyboard || events.stickyTooltip || events.debug);
        Assert.Equal(40f, events.touchDragThreshold);
        Assert.True(box.isTrigger);
        Assert.Equal(new[] { box }, manager.ColliderList);
        Assert.False(Assert.Single(manager.PanelList).showInPanelTool);
        Assert.Equal(panel, manager.PanelList[0]);
        Assert.Contains("warning: You've used the World_2D UICamera!!", Output.ToString());
        Assert.Equal(320f, manager.MainCameraWidth);
    }

    [Fact]
    public void DestroySelfRemovesTheObjectWithItsChildren()
    {
        GameObject go = new GameObject("Popup");
        GameObject child = new GameObject("Child");
        child.transform.parent = go.transform;
        go.AddComponent<DestroyGameObject>().DestroySelf();
        // Destruction is deferred. The object still exists until Engine.Frame, after which the
        // overloaded null comparison reports both it and its child as gone.
        Assert.True(go != null);
        Engine.Frame();
        Assert.True(go == null);
        Assert.True(child == null);
    }

    [Fact]
    public void HomeBackgroundWrapsAtTheLeftEdge()
    {
        HomeSceneControl control = new GameObject("Scene").AddComponent<HomeSceneControl>();
        control.bak_front1 = new GameObject("Front1").transform;
        control.bak_front2 = new GameObject("Front2").transform;
        control.bak_front1.localPosition = new Vector3(-1.895f, 0f, 0f);
        control.bak_front2.localPosition = new Vector3(1f, 0f, 0f);
        // Each frame moves both backgrounds 0.0065 left. Front1 would reach -1.9015, past the left
        // edge, so it reappears 3.8 further right at 1.8985, while front2 simply ends at 0.9935.
        Engine.Frame();
        Assert.Equal(1.8985f, control.bak_front1.localPosition.x, 5);
        Assert.Equal(1f - 0.0065f, control.bak_front2.localPosition.x, 5);
    }

    [Fact]
    public void FpsShowsItsTwoLinesOnlyInDebug()
    {
        new GameObject("FPS").AddComponent<FPS>();
        Wait(0.5f);
        Assert.Equal("", Output.ToString());

        // The first FPS object stays alive but prints nothing. After more than a second the debug
        // one prints an FPS line reading 60, then a MEN line, and these are read as the last two
        // lines of output.
        GameDataManager.isDebug = true;
        new GameObject("FPS").AddComponent<FPS>();
        Wait(1.1f);
        string[] lines = Output.ToString().TrimEnd().Split('\n');
        Assert.Equal("FPS 60", lines[lines.Length - 2].Trim());
        Assert.StartsWith("MEN ", lines[lines.Length - 1]);
    }
}
