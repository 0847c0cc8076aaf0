/*
 * Runs one round of play. On wake it runs the one-time game data setup, finds the tagged scene and
 * player objects, and builds the battle and tips UI. On start it resets the wall and player
 * controllers and wires the screen-press and pause buttons. The first press starts both
 * controllers, and every press makes the player jump. Pause freezes both controllers and time and
 * hooks the pause menu to continue or go home. PlayerControl calls GameOver, which fills the
 * game-over panel after two seconds; restart fades in, resets both controllers, then fades out and
 * closes the banner ad.
 */
using System.Text;
using System.Collections;
using UnityEngine;

public class BattleManager : MonoBehaviour
{
    // 单例
    private static BattleManager Instance;
    public static System.Random GetRandom = new System.Random();
    /// <summary>
    /// Reused for tip strings. Each tip method clears it with Length = 0 before appending, so
    /// earlier text does not leak into the next message.
    /// </summary>
    private StringBuilder Text = new StringBuilder();

    // 游戏对象
    public GameObject Player;
    public PlayerControl PlayerControlMgr;
    public GameObject Scene;
    public WallControl SceneWallControlMgr;

    /// <summary>
    /// Set by the first screen press in PlayerJump and cleared on restart. GameContinue reads it to
    /// decide whether the touch-to-start hint comes back.
    /// </summary>
    [HideInInspector]
    public bool isStart;  // 开始了

    // 单例
    public static BattleManager getInstance()
    {
        // Falls back to a scene search, then to a new hidden object that is not saved with the
        // scene, so callers always get an instance.
        if (Instance == null)
        {

            Instance = (BattleManager)FindObjectOfType(typeof(BattleManager));

            if (Instance == null)
            {

                GameObject container = new GameObject();
                Instance = container.AddComponent<BattleManager>();
                container.hideFlags = HideFlags.HideAndDontSave;
            }
        }

        return Instance;
    }
    // 初始化
    void Awake()
    {
        // Keeps an instance that getInstance already found; otherwise this component becomes the
        // singleton.
        if (Instance == null)
        {
            Instance = this;
        }

        // GameDataManager.InitData returns early after its first run, so loading this scene again
        // repeats none of that setup.
        GameDataManager.getInstance().InitData();

        // Closes the banner ad half a second after the scene wakes.
        StartCoroutine(CloseAD());

        // Both lookups need objects tagged Scene and Player that carry the matching components,
        // because Start and every later event use these references.
        Scene = GameObject.FindGameObjectWithTag("Scene");
        SceneWallControlMgr = Scene.GetComponent<WallControl>();

        Player = GameObject.FindGameObjectWithTag("Player");
        PlayerControlMgr = Player.GetComponent<PlayerControl>();

        // The UI is built in Awake, before Start registers callbacks on it and before the
        // controllers' InitData push values to it.
        UI_Manager.getInstance().Create_Battle();
        UI_Manager.getInstance().Create_Tips();
    }
    // 初始化
    private void Start()
    {
        // PlayerControl.InitData also refreshes score, coins, item collection and the touch hint
        // through this manager.
        SceneWallControlMgr.InitData();
        PlayerControlMgr.InitData();

        // Every screen press goes to PlayerJump.
        UI_Battle_Manager.Set_PressScreenEvent(PlayerJump);
        UI_Battle_Manager.Set_Button_Pause(GamePause);
        // 回收
        System.GC.Collect();
    }
    // 玩家数据

    // 得分
    public int Get_PlayerScore()
    {
        return PlayerControlMgr.Score;
    }
    // 最高分
    public int Get_PlayerMaxScore()
    {
        return PlayerControlMgr.MaxScorePresent;
    }
    // UI分数
    public void Set_UI_Point(int val, bool isAnime)
    {
        UI_Battle_Manager.Set_Point(val, isAnime);
    }
    public void Set_UI_Score(int val)
    {
        UI_Battle_Manager.Set_Score(val);
    }

    public void Set_UI_TouchStart(bool isDisplay)
    {
        UI_Battle_Manager.Set_TouchStart_Display(isDisplay);
    }
    public void Set_UI_NewRecord(bool isDisplay)
    {
        UI_Battle_Manager.Set_NewRecord_Display(isDisplay);
    }

    public void Set_UI_ItemCollection()
    {
        UI_Battle_Manager.Set_ItemCollection(ItemDataManager.Get_ItemCollection());
    }

    public void Set_UI_Tips_GetNewItem(string str)
    {
        Text.Length = 0;
        UI_Tips_Manager.Set_Achieve_Show(Text.Append("获得新道具 ").Append(str).Append(" !").ToString());
    }
    public void Set_UI_Tips_ItemCollectionComplete(string str)
    {
        Text.Length = 0;
        UI_Tips_Manager.Set_Achieve_Show(Text.Append("收集").Append(ItemDataManager.Get_ItemCollectionAmount()).Append("个").Append(str).Append("达成!").ToString());
    }
    public void Set_UI_Tips_GetItem(string str)
    {
        UI_Tips_Manager.Set_TipsGet_Show(str);
    }


    // 玩家事件
    // 跳跃
    void PlayerJump()
    {
        // Only the first press starts the player and wall controllers; later presses only jump.
        // Both GameStart methods also ignore repeats.
        if (!isStart)
        {
            PlayerControlMgr.GameStart();
            SceneWallControlMgr.GameStart();
            isStart = true;
        }
        PlayerControlMgr.Jump();

    }

    // 游戏事件
    // 暂停
    public void GamePause()
    {
        PlayerControlMgr.GamePause();
        SceneWallControlMgr.GamePause();

        // The buttons are rebound on each pause: return resumes and exit goes home.
        UI_Battle_Manager.Set_PauseButton_Return(GameContinue);
        UI_Battle_Manager.Set_PauseButton_Exit(SwitchToHomeScene);
        UI_Battle_Manager.Set_PauseDisplay(true);
        UI_Battle_Manager.Set_TouchStart_Display(false);


        // With timeScale at 0, coroutines waiting on WaitForSeconds also stall until GameContinue
        // or SwitchToHomeScene sets it back to 1.
        Time.timeScale = 0f;
        ADManager.getInstance().ShowBannerAD();

        // 回收
        System.GC.Collect();
    }
    // 继续
    public void GameContinue()
    {
        PlayerControlMgr.GameContinue();
        SceneWallControlMgr.GameContinue();

        UI_Battle_Manager.Set_PauseDisplay(false);

        Time.timeScale = 1f;
        // The touch hint was hidden on pause and comes back only if the round had not started.
        if (!isStart)
        {
            UI_Battle_Manager.Set_TouchStart_Display(true);
        }

        ADManager.getInstance().CloseBannerAD();
    }
    // 游戏结束
    public void GameOver()
    {
        // The banner shows at once and refreshes after 0.05 s, and the game-over panel appears
        // after 2 s.
        ADManager.getInstance().ShowBannerAD();
        StartCoroutine(RefreshAD());
        StartCoroutine(ReloadGame());
    }

    IEnumerator RefreshAD()
    {
        yield return new WaitForSeconds(0.05f);
        ADManager.getInstance().RefreshBannerAD();
    }
    IEnumerator ReloadGame()
    {
        yield return new WaitForSeconds(2f);

        UI_Battle_Manager.Set_GameOver_ButtonRestart(FadeIn);
        UI_Battle_Manager.Set_GameOver_ButtonExit(SwitchToHomeScene);

        // LastPoint and LastItem count this round only; PlayerControl.InitData zeroes them.
        UI_Battle_Manager.Set_GameOver_Score(PlayerControlMgr.Score);
        UI_Battle_Manager.Set_GameOver_Best(PlayerControlMgr.MaxScorePresent);
        UI_Battle_Manager.Set_GameOver_Point(PlayerControlMgr.LastPoint);
        UI_Battle_Manager.Set_GameOver_Item(PlayerControlMgr.LastItem);

        UI_Battle_Manager.Set_GameOver_Display(true);
    }

    void FadeIn()
    {
        // The fade-in lasts 0.35 s and then calls ReadyFadeOut, so the reset happens while the
        // screen is covered.
        UI_Fade_Manager.Set_FadeIn(0.35f, ReadyFadeOut, null);
    }
    /// <summary>
    /// Clearing isStart makes the next press start a new round. The fade back out begins 0.2 s
    /// later.
    /// </summary>
    void ReadyFadeOut(object par)
    {
        UI_Battle_Manager.Set_GameOver_Display(false);

        PlayerControlMgr.InitData();
        SceneWallControlMgr.InitData();
        isStart = false;
        // 回收
        System.GC.Collect();

        StartCoroutine(FadeOut());
    }
    IEnumerator FadeOut()
    {
        yield return new WaitForSeconds(0.2f);
        // The fade-out lasts 0.5 s. FadeOutFinish then closes the banner after another 0.5 s.
        UI_Fade_Manager.Set_FadeOut(0.5f, FadeOutFinish, null);
    }
    void FadeOutFinish(object par)
    {
        StartCoroutine(CloseAD());
    }

    IEnumerator CloseAD()
    {
        yield return new WaitForSeconds(0.5f);
        ADManager.getInstance().CloseBannerAD();
    }

    void SwitchToHomeScene()
    {
        // Restores timeScale, because exit can come from the pause menu, where it was 0.
        Time.timeScale = 1f;
        SceneDataManager.getInstance().SwitchScene(enum_Scene.Home);
    }
}
