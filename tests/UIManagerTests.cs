/*
 * Calls UI_Manager's static helpers on bare game objects: sprite bars, list layout, copies of
 * templates, tween setup and playback, button wiring and number formats. Each test checks the
 * exact sizes, positions, names and strings the helpers produce, so the asserts double as worked
 * examples of their arithmetic.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// UI_Manager's static helpers for the screens.
public class UIManagerTests : GameTest
{
    [Fact]
    public void SpriteBarsAndListLayout()
    {
        UISprite bar = new GameObject("Bar").AddComponent<UISprite>();
        // A bar goes from min to max by percent: horizontal 10 + 0.5 × 100 = 60 wide, and a
        // vertical 3 is capped at the 110 maximum.
        UI_Manager.SetSpriteBar(bar, UI_Enum_Direction.Horizontal, 10, 110, 0.5f);
        UI_Manager.SetSpriteBar(bar, UI_Enum_Direction.Vertical, 10, 110, 3f);
        Assert.Equal(60, bar.width);
        Assert.Equal(110, bar.height);
        // The Transform form writes the scale instead: horizontal 1 + 0.25 × (3 − 1) = 1.5 becomes
        // x, the vertical call from -2 to 1 leaves y at 0, and z is 1.
        UI_Manager.SetSpriteBar(bar.transform, UI_Enum_Direction.Vertical, -2, 1, 0.5f);
        UI_Manager.SetSpriteBar(bar.transform, UI_Enum_Direction.Horizontal, 1, 3, 0.25f);
        Assert.Equal(new Vector3(1.5f, 0f, 1f), bar.transform.localScale);

        List<GameObject> list = new List<GameObject>();
        for (int i = 0; i < 4; i++)
        {
            list.Add(new GameObject("Row" + i));
            list[i].transform.localPosition = new Vector3(7f, 7f, 7f);
        }
        // Inactive entries are skipped and keep their place; active rows go 50 apart downward from
        // 0, so list[3], the third active one, lands at y = -100 with x and z unchanged.
        list[1].SetActive(false);
        UI_Manager.SetGameObjectListSort(list, UI_Enum_Direction.Vertical, -50);
        Assert.Equal(new Vector3(7f, -100f, 7f), list[3].transform.localPosition);
        Assert.Equal(new Vector3(7f, 7f, 7f), list[1].transform.localPosition);
        // The array form spaces active rows 20 apart along x: list[2], the second active one, goes
        // to x = 20 and keeps the y of -50 from before.
        UI_Manager.SetGameObjectListSort(list.ToArray(), UI_Enum_Direction.Horizontal, 20);
        Assert.Equal(new Vector3(20f, -50f, 7f), list[2].transform.localPosition);
    }

    [Fact]
    public void CreateObjectNamesPlacesAndWakesCopies()
    {
        GameObject template = new GameObject("Entry");
        template.AddComponent<UILabel>().text = "entry";
        Transform parent = new GameObject("Grid").transform;

        // A name and a number give name_ and two digits: 7 becomes Item_07 and 123 becomes
        // Item_23.
        GameObject named = UI_Manager.CreateObject(template, "Item", 7, parent);
        // The trailing numbers are scale then position: 2, 2, 1 and 5, 6, 0 here, 1, 1, 1 and 0,
        // -40, 0 for Placed.
        GameObject wrapped = UI_Manager.CreateObject(template, "Item", 123, parent, 2, 2, 1, 5, 6, 0);
        // With no name, the copy keeps Unity's clone name.
        GameObject plain = UI_Manager.CreateObject(template, null, parent);
        GameObject placed = UI_Manager.CreateObject(template, "Placed", parent, 1, 1, 1, 0, -40, 0);

        Assert.Equal("Item_07", named.name);
        Assert.Equal("Item_23", wrapped.name);
        Assert.Equal("Entry(Clone)", plain.name);
        Assert.Equal(parent, placed.transform.parent);
        Assert.Equal(new Vector3(0f, -40f, 0f), placed.transform.localPosition);
        Assert.Equal(new Vector3(2f, 2f, 1f), wrapped.transform.localScale);
        Assert.Equal("entry", named.GetComponent<UILabel>().text);
    }

    class Receiver : MonoBehaviour
    {
        public int finished;
        void Done() { finished++; }
    }

    [Fact]
    public void TweenHelpersSetAndPlayByGroup()
    {
        GameObject go = new GameObject("Fade");
        UISprite sprite = go.AddComponent<UISprite>();
        TweenAlpha alpha = go.AddComponent<TweenAlpha>();
        TweenScale scale = go.AddComponent<TweenScale>();
        alpha.enabled = scale.enabled = false;
        Receiver receiver = new GameObject("Receiver").AddComponent<Receiver>();
        // Each tween gets a group, 2 for alpha and 3 for scale; playing by group starts only
        // tweens of that group.
        UI_Manager.SetTween(alpha, UITweener.Method.Linear, UITweener.Style.Once, true, 0f, 0.5f, 2, 0f, 1f);
        UI_Manager.SetTween(scale, UITweener.Method.Linear, UITweener.Style.Once, true, 0f, 0.5f, 3, Vector3.one, Vector3.one * 2f);

        // Group 2 plays the alpha from 0 to 1 over half a second and notifies once, while the
        // group 3 scale stays at one.
        UI_Manager.PlayTweens(go, 2, true, true, receiver.gameObject, "Done");
        Assert.Equal(0f, sprite.alpha);
        Wait(0.5f);
        Assert.Equal(1f, sprite.alpha);
        Assert.Equal(1, receiver.finished);
        Assert.Equal(Vector3.one, go.transform.localScale);

        // Playing the scale tween with group 2 leaves it untouched, since it belongs to group 3.
        UI_Manager.PlayTween(scale, 2, true, true);
        Wait(0.5f);
        Assert.Equal(Vector3.one, go.transform.localScale);
        UI_Manager.PlayTween(scale, 3, true, true, receiver.gameObject, "Done");
        // Backwards from 1, the alpha reaches 0, while the scale in group 3 grows to 2.
        UI_Manager.PlayTween(alpha, false, false);
        Wait(0.5f);
        Assert.Equal(Vector3.one * 2f, go.transform.localScale);
        Assert.Equal(0f, sprite.alpha);
        // The alpha tween keeps the receiver it was given by PlayTweens.
        Assert.Equal(3, receiver.finished);
    }

    [Fact]
    public void ButtonEventSendsItsFunctionToTheTarget()
    {
        Receiver receiver = new GameObject("Receiver").AddComponent<Receiver>();
        UIButtonMessage button = new GameObject("Button").AddComponent<UIButtonMessage>();
        // Once wired, a click sends Done to the receiver.
        UI_Manager.SetButtonEvent(button, receiver.gameObject, "Done");
        button.gameObject.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
        Assert.Equal(1, receiver.finished);
    }

    [Fact]
    public void PercentsAreClampedAndAmountsGroupedInThrees()
    {
        // Value over maximum, clamped to 0..1: 30 / 120 = 0.25, -1 gives 0, 150 gives 1, and a
        // zero maximum gives 0 instead of dividing by zero.
        Assert.Equal(0.25f, UI_Manager.GetPercent(30, 120));
        Assert.Equal(0f, UI_Manager.GetPercent(-1, 120));
        Assert.Equal(1f, UI_Manager.GetPercent(150, 120));
        Assert.Equal(0f, UI_Manager.GetPercent(5f, 0f));
        Assert.Equal(0.5f, UI_Manager.GetPercent(1.5f, 3f));
        // Digits are grouped in threes from the right with a space, unless another separator is
        // passed.
        Assert.Equal("1 234 567", UI_Manager.SetAmountFormat(1234567));
        Assert.Equal("123", UI_Manager.SetAmountFormat(123));
        Assert.Equal("12,345", UI_Manager.SetAmountFormat(12345, ","));
    }
}
