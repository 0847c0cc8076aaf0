/*
 * Switches between the home and battle scenes behind a fade. SwitchScene starts a 0.35 second
 * fade-in whose callback saves PlayerPrefs and loads the scene by name. A coroutine then waits 0.2
 * seconds before starting a 0.5 second fade-out.
 */
using System.Collections;
using UnityEngine;

public class SceneDataManager : MonoBehaviour
{
    private static SceneDataManager Instance = null;
    private string SceneName_Home = "sceneHome";
    private string SceneName_Battle = "sceneBattle";

    public static SceneDataManager getInstance()
    {
        if (Instance == null)
        {
            //Find Object
            Instance = FindObjectOfType(typeof(SceneDataManager)) as SceneDataManager;

            if (Instance == null)
            {
                GameObject obj = new GameObject();
                Instance = obj.AddComponent<SceneDataManager>();
                DontDestroyOnLoad(obj);
            }
        }
        return Instance;
    }

    public string GetSceneName(enum_Scene Scene)
    {
        switch (Scene)
        {
            case enum_Scene.Home:
                return SceneName_Home;
            case enum_Scene.Battle:
                return SceneName_Battle;
            default:
                // Values other than Home and Battle give null here, and SwitchScene does nothing
                // for them.
                return null;
        }
    }

    public void SwitchScene(enum_Scene Scene)
    {
        switch (Scene)
        {
            case enum_Scene.Home:
                FadeIn(SceneName_Home);
                break;
            case enum_Scene.Battle:
                FadeIn(SceneName_Battle);
                break;
        }
    }

    void FadeIn(object par)
    {
        UI_Fade_Manager.Set_FadeIn(0.35f, ReadyFadeOut, par);
    }
    void ReadyFadeOut(object par)
    {
        PlayerDataManager.SaveAll();
        Application.LoadLevel(par.ToString());
        // The coroutine runs on this component, so it continues after the load only if this object
        // survives it. The object made by getInstance is kept across loads.
        StartCoroutine(FadeOut(par));
    }
    IEnumerator FadeOut(object par)
    {
        yield return new WaitForSeconds(0.2f);
        UI_Fade_Manager.Set_FadeOut(0.5f, null, null);
    }
}
