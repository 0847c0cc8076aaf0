/*
 * Does process-wide setup and background housekeeping. A static flag limits setup to one run per
 * process: it records the platform as a small code, lifts the frame rate cap, and loads item data
 * and sprites. Update counts unscaled time and adds 60 to the saved play time each minute. It also
 * handles keys: on Android, Home saves and Escape on the home scene asks to quit; on Windows,
 * Escape asks to delete all data. Flags keep each dialog from opening again until its close
 * callback clears them.
 */
using System.Collections;
using System;
using UnityEngine;

public class GameDataManager : MonoBehaviour
{
    //调试开关
    public static bool isDebug = false;
    //只初始化一次标记
    private static bool isInit = false;
    //平台根据宏定义来决定
    private static int OS = 0;
    //计时
    private static float time_now = 0f;
    // 屏蔽功能
    private bool isSharing = false;
    /// <summary>
    /// isQuit and isMessage block a second dialog while one is open. Escape is read with GetKey,
    /// which is true on every frame it is held.
    /// </summary>
    private bool isQuit = false;
    private bool isMessage = false;

    //------------------单例*****************
    private static GameDataManager Instance = null;
    /// <summary>
    /// Searches the scene before creating an object, and marks only a newly created one
    /// DontDestroyOnLoad.
    /// </summary>
    public static GameDataManager getInstance()
    {
        if (Instance == null)
        {
            //获取场景实例
            Instance = (GameDataManager)FindObjectOfType(typeof(GameDataManager));

            if (Instance == null)
            {
                //创建对象
                GameObject container = new GameObject();
                Instance = container.AddComponent<GameDataManager>();
                //场景切换不销毁管理器对象
                DontDestroyOnLoad(container);
            }
        }

        return Instance;
    }
    //------------------初始化****************
    public void InitData()
    {
        // Guards a repeat run, so the setup runs once.
        if (isInit)
        { return; }
        isInit = true;

        // 设置平台宏
        if (Application.platform == RuntimePlatform.WindowsEditor ||
            Application.platform == RuntimePlatform.WindowsPlayer ||
            Application.platform == RuntimePlatform.WindowsWebPlayer)
        {
            // OS codes: 0 for the Windows editor, player and web player, 1 for Android, 2 for
            // iPhone, 3 for anything else. Update checks only 0 and 1.
            OS = 0;
        }
        else
        if (Application.platform == RuntimePlatform.Android)
        {
            OS = 1;
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            OS = 2;
        }
        else
        {
            OS = 3;
        }

        // -1 leaves the frame rate to the platform default instead of a fixed cap.
        Application.targetFrameRate = -1;

        ItemDataManager.InitData();
        ItemDataManager.InitSprite();
    }

    // 官方接口
    public void QuitGameAndDeleteAllData()
    {
        PlayerDataManager.DeleteAllData();
        // After the data is deleted, this takes the same save-and-quit path as QuitGame.
        QuitGame();
    }
    public void QuitGame()
    {
        PlayerDataManager.SaveAll();
        Application.Quit();
    }
    public void CaptureScreenshot()
    {
        // The file name is built from the current time to the second, so captures taken a second
        // apart get distinct files.
        Application.CaptureScreenshot(Application.persistentDataPath + "/Screenshot " + DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss .PNG"));
    }

    //------------------游戏开始初始化****************
    void Awake()
    {
        // Both this Awake and BattleManager.Awake call InitData; the static flag lets only the
        // first call do the work.
        InitData();
    }
    //------------------游戏切换到后台****************
    void OnApplicationPause()
    {
        // Unity calls this when the app pauses and when it resumes, and data is saved both times.
        PlayerDataManager.SaveAll();
    }

    //------------------计时****************
    void Update()
    {
        // Unscaled time keeps play time counting while timeScale is 0 during pause. Once the
        // counter reaches 60, the saved total grows by 60 and the counter restarts at 0.
        if (time_now < 60)
        {
            time_now += Time.unscaledDeltaTime;
        }
        else
        {
            PlayerDataManager.SavePlayTime(PlayerDataManager.GetPlayTime() + 60);
            time_now = 0F;
        }

        if (OS == 1)
        {
            if (Input.GetKey(KeyCode.Home))
            {
                PlayerDataManager.SaveAll();
            }
            if (Input.GetKey(KeyCode.Escape))
            {
                // Acts only on the home scene; Escape elsewhere on Android does nothing here.
                if (Application.loadedLevelName == SceneDataManager.getInstance().GetSceneName(enum_Scene.Home))
                {
                    // 主界面
                    if (!isQuit)
                    {
                        // OKQuit quits. CancelQuit closes the dialog, and its CloseQuit callback
                        // clears isQuit.
                        UI_Message_Manager.Open_OKCANCEL("是否退出游戏?", OKQuit, null, CancelQuit, null);
                        isQuit = true;
                    }
                }
            }
        }
        else if (OS == 0 && Input.GetKey(KeyCode.Escape))
        {
            if (!isMessage)
            {
                // Confirming deletes all saved data. Both buttons end in CloseMessage, which
                // clears isMessage.
                UI_Message_Manager.Open_OKCANCEL("是否删除所有游戏数据?", OKDeleteAllData, null, CancelDeleteAllData, null);
                isMessage = true;
            }
        }
    }
    //------------------分享****************
    void Share()
    {
        // isSharing blocks repeat share calls for one second, until ResetShare clears it.
        if (!isSharing)
        {
            ADManager.getInstance().Share();
            isSharing = true;
            StartCoroutine(ResetShare());
        }

    }
    IEnumerator ResetShare()
    {
        yield return new WaitForSeconds(1f);
        isSharing = false;
    }
    // 关闭确认窗口回调
    void OKQuit(object par)
    {
        QuitGame();
    }
    void CancelQuit(object par)
    {
        UI_Message_Manager.Close_OKCANCEL(CloseQuit, null);
    }
    void CloseQuit(object par)
    {
        UI_Message_Manager.Close();
        isQuit = false;
    }
    // 删除数据窗口
    void OKDeleteAllData(object par)
    {
        PlayerDataManager.DeleteAllData();
        UI_Message_Manager.Close_OKCANCEL(CloseMessage, null);
    }
    void CancelDeleteAllData(object par)
    {
        UI_Message_Manager.Close_OKCANCEL(CloseMessage, null);
    }
    void CloseMessage(object par)
    {
        UI_Message_Manager.Close();
        isMessage = false;
    }
}
