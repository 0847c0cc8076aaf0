/*
 * Runs the home screen. On Awake it loads game data, creates a banner ad, finds the scene
 * background and the player object, and builds the home and tips UI. Start then binds the play,
 * shop and menu buttons to handlers here and opens the Play page. Each page switch first pushes
 * current stats from the data managers into UI_Home_Manager, then shows the page. Buying a badge
 * takes two steps: ClickBadges checks ownership and price and opens a confirm dialog, and
 * BuyBadges checks the price again before spending points and marking the badge owned.
 */
using UnityEngine;
using System.Text;

public class HomeManager : MonoBehaviour
{
    /// <summary>
    /// Set by Awake or by getInstance, whichever runs first; Awake keeps an instance that is
    /// already set.
    /// </summary>
    private static HomeManager Instance = null;
    public GameObject Hero;
    public HomeSceneControl HomeSceneControlMgr;
    private Transform Trans;
    /// <summary>
    /// Reused prompt buffer, cleared by setting Length to 0 before each message is built.
    /// </summary>
    private StringBuilder Text = new StringBuilder();
    public AudioClip Sound_Pay;
    public AudioClip Sound_Error;
    public AudioClip Sound_Badges;

    /// <summary>
    /// Returns the cached instance, else one found in the loaded scene, else a new component on an
    /// object flagged HideAndDontSave, which is hidden and not saved with the scene.
    /// </summary>
    public static HomeManager getInstance()
    {
        if (Instance == null)
        {
            //Find Object
            Instance = FindObjectOfType(typeof(HomeManager)) as HomeManager;

            if (Instance == null)
            {
                GameObject obj = new GameObject();
                Instance = obj.AddComponent<HomeManager>();
                obj.hideFlags = HideFlags.HideAndDontSave;
            }
        }
        return Instance;
    }

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        Trans = transform;
        // Item and badge data are loaded before any UI is created in this method.
        GameDataManager.getInstance().InitData();
        ADManager.getInstance().CreateBannerAD();
        // GetComponent is called directly on the search result, so this throws if no object is
        // tagged Scene.
        HomeSceneControlMgr = GameObject.FindGameObjectWithTag("Scene").GetComponent<HomeSceneControl>();
        Hero = GameObject.FindGameObjectWithTag("Player");
        UI_Manager.getInstance().Create_Home();
        UI_Manager.getInstance().Create_Tips();
    }

    void Start()
    {
        UI_Home_Manager.Set_Play_Button_Start(SwitchToBattleScene);
        int BadgesLength = BadgesDataManager.Get_BadgesLength();
        for (int i = 0; i < BadgesLength; i++)
        {
            // Each shop button passes its own index i as the handler parameter, and ClickBadges
            // casts it back to int.
            UI_Home_Manager.Set_Shop_Button(i, ClickBadges, i);
        }
        UI_Home_Manager.Set_Item_InitData();

        UI_Home_Manager.Set_MenuButton_Play(UI_SwitchPage_Play);
        UI_Home_Manager.Set_MenuButton_Shop(UI_SwitchPage_Shop);
        UI_Home_Manager.Set_MenuButton_Item(UI_SwitchPage_Item);
        UI_Home_Manager.Set_MenuButton_Record(UI_SwitchPage_Record);

        UI_SwitchPage_Play();

        ADManager.getInstance().CloseBannerAD();
    }

    private void UI_SwitchPage_Play()
    {
        UI_Home_Manager.Set_Play_Score(PlayerDataManager.GetMaxScoreTotal());
        UI_Home_Manager.Set_Play_Point(PlayerDataManager.GetPoint());
        UI_Home_Manager.Set_Play_Item(ItemDataManager.Get_ItemCollection());
        UI_Home_Manager.SwitchPage(UI_Home_Update.enum_Page.Play);
    }
    private void UI_SwitchPage_Shop()
    {
        UI_Home_Manager.Set_Shop_UpdateData();
        UI_Home_Manager.SwitchPage(UI_Home_Update.enum_Page.Badges);
    }
    private void UI_SwitchPage_Item()
    {
        UI_Home_Manager.Set_Item_InitData();
        UI_Home_Manager.SwitchPage(UI_Home_Update.enum_Page.Item);
    }
    private void UI_SwitchPage_Record()
    {
        UI_Home_Manager.Set_Record_HighestScore(PlayerDataManager.GetMaxScoreTotal());
        UI_Home_Manager.Set_Record_Point(PlayerDataManager.GetPoint());
        UI_Home_Manager.Set_Record_PointTotal(PlayerDataManager.GetPointTotal());
        UI_Home_Manager.Set_Record_Mean(PlayerDataManager.GetRecentPoint());
        UI_Home_Manager.Set_Record_Touch(PlayerDataManager.GetTouchAmount());
        UI_Home_Manager.Set_Record_Play(PlayerDataManager.GetPlayAmount());
        UI_Home_Manager.Set_Record_Item(ItemDataManager.Get_ItemCollection());
        UI_Home_Manager.Set_Record_Badges(BadgesDataManager.Get_BadgesCollection());
        UI_Home_Manager.Set_Record_GameTime(PlayerDataManager.GetPlayTime());
        UI_Home_Manager.SwitchPage(UI_Home_Update.enum_Page.Record);
    }

    /// <summary>
    /// Changes no data itself. An unowned badge the player can afford opens a confirm dialog whose
    /// OK and Cancel handlers both get the same index. An unowned badge the player can't afford
    /// plays the error sound at volume 0.3. An owned badge plays the badge sound at volume 0.5.
    /// </summary>
    void ClickBadges(object par)
    {
        int i = (int)par;
        if (BadgesDataManager.Get_BadgesData(i).isGet == false)
        {
            int BadgesPrice = BadgesDataManager.Get_BadgesData(i).Value;
            if (PlayerDataManager.GetPoint() >= BadgesPrice)
            {
                Text.Length = 0;
                Text.Append("是否花费 Point ").Append(BadgesPrice).Append(" 购买?");
                UI_Message_Manager.Open_OKCANCEL(Text.ToString(), BuyBadges, par, unBuyBadges, par);
            }
            else
            {
                AudioSource.PlayClipAtPoint(Sound_Error, Trans.position, 0.3f);
            }
        }
        else
        {
            AudioSource.PlayClipAtPoint(Sound_Badges, Trans.position, 0.5f);
        }
    }
    void BuyBadges(object par)
    {
        // The dialog closes before the purchase is tried, whether or not it succeeds, and
        // DestroyMessage runs as its close callback.
        UI_Message_Manager.Close_OKCANCEL(DestroyMessage, null);
        int i = (int)par;
        int BadgesPrice = BadgesDataManager.Get_BadgesData(i).Value;
        // Points are read again at confirm time. For example, with 120 points and a price of 50,
        // 70 is saved and the badge is marked owned.
        if (PlayerDataManager.GetPoint() >= BadgesPrice)
        {
            PlayerDataManager.SavePoint(PlayerDataManager.GetPoint() - BadgesPrice);
            BadgesDataManager.Set_BadgesData_isGet(i, true);
            UI_Home_Manager.Set_Shop_UpdateData();
            AudioSource.PlayClipAtPoint(Sound_Pay, Trans.position, 0.85f);
        }
    }
    void unBuyBadges(object par)
    {
        UI_Message_Manager.Close_OKCANCEL(DestroyMessage, null);
    }
    void DestroyMessage(object par)
    {
        UI_Message_Manager.Close();
    }

    private void SwitchToBattleScene()
    {
        SceneDataManager.getInstance().SwitchScene(enum_Scene.Battle);
    }
}
