/*
 * Forwards each battle UI call to the UI_Battle_Update held in Data: score and point values,
 * display toggles, and button callbacks for play, pause and game over. It also shows, hides or
 * destroys the panel itself.
 */
using UnityEngine;

public class UI_Battle_Data : MonoBehaviour
{
    /// <summary>
    /// Every setter uses this reference without a check, so it must be assigned before any call.
    /// </summary>
    public UI_Battle_Update Data;

    //Set
    public void Set_PressScreenEvent(UIEventListener.VoidEvent fun)
    {
        Data.Set_PressScreenEvent(fun);
    }
    public void Set_Button_Exit(UIEventListener.VoidEvent fun)
    {
        Data.Set_Button_Exit(fun);
    }
    public void Set_Button_Pause(UIEventListener.VoidEvent fun)
    {
        Data.Set_Button_Pause(fun);
    }
    public void Set_Score(int val)
    {
        Data.Set_Score(val);
    }
    public void Set_TouchStart_Display(bool isDisplay)
    {
        Data.Set_TouchStart_Display(isDisplay);
    }
    public void Set_NewRecord_Display(bool isDisplay)
    {
        Data.Set_NewRecord_Display(isDisplay);
    }
    /// <summary>
    /// isAnime is passed on unchanged for UI_Battle_Update to act on.
    /// </summary>
    public void Set_Point(int val, bool isAnime)
    {
        Data.Set_Point(val, isAnime);
    }
    public void Set_ItemCollection(float val)
    {
        Data.Set_ItemCollection(val);
    }

    public void Set_PauseDisplay(bool isDisplay)
    {
        Data.Set_PauseDisplay(isDisplay);
    }
    public void Set_PauseButton_Return(UIEventListener.VoidEvent fun)
    {
        Data.Set_PauseButton_Return(fun);
    }
    public void Set_PauseButton_Exit(UIEventListener.VoidEvent fun)
    {
        Data.Set_PauseButton_Exit(fun);
    }

    public void Set_GameOver_Display(bool isDisplay)
    {
        Data.Set_GameOver_Display(isDisplay);
    }
    public void Set_GameOver_ButtonRestart(UIEventListener.VoidEvent fun)
    {
        Data.Set_GameOver_ButtonRestart(fun);
    }
    public void Set_GameOver_ButtonExit(UIEventListener.VoidEvent fun)
    {
        Data.Set_GameOver_ButtonExit(fun);
    }

    /// <summary>
    /// Game-over values go to UI_Battle_Update as passed, with no formatting or range check here.
    /// </summary>
    public void Set_GameOver_Score(int val)
    {
        Data.Set_GameOver_Score(val);
    }
    public void Set_GameOver_Mean(int val)
    {
        Data.Set_GameOver_Mean(val);
    }
    public void Set_GameOver_Best(int val)
    {
        Data.Set_GameOver_Best(val);
    }
    public void Set_GameOver_Point(int val)
    {
        Data.Set_GameOver_Point(val);
    }
    public void Set_GameOver_Item(int val)
    {
        Data.Set_GameOver_Item(val);
    }

    //SwichDisplay
    public void Open()
    {
        UI_Manager.SetActive(gameObject, true);
    }
    public void Close()
    {
        // Destroys the whole panel object, while Hide only deactivates it, so Open cannot bring
        // the panel back after Close.
        Destroy(gameObject);
    }
    public void Hide()
    {
        UI_Manager.SetActive(gameObject, false);
    }

}
