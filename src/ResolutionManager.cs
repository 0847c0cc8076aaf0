/*
 * Sets the fullscreen resolution from a quality level while keeping the screen's aspect ratio, and
 * reapplies the last level when the app resumes from pause.
 */
using UnityEngine;

public class ResolutionManager : MonoBehaviour
{
    private static ResolutionManager Instance = null;
    /// <summary>
    /// The native size is read once, when the class is first used, and every later SetResolution
    /// scales from it.
    /// </summary>
    private static int width = Screen.currentResolution.width;
    private static int height = Screen.currentResolution.height;
    private static ResolutionType LastResolutionType = ResolutionType.Low;

    public static ResolutionManager getInstance()
    {
        if (Instance == null)
        {
            //Find Object
            Instance = FindObjectOfType(typeof(ResolutionManager)) as ResolutionManager;

            if (Instance == null)
            {
                GameObject obj = new GameObject();
                Instance = obj.AddComponent<ResolutionManager>();
                DontDestroyOnLoad(obj);
            }
        }
        return Instance;
    }

    public void SetResolution(ResolutionType Type)
    {
        float Rate = 320;
        switch (Type)
        {
            case ResolutionType.Low:
                Rate = 480;
                break;
            case ResolutionType.Medium:
                Rate = 720;
                break;
            case ResolutionType.High:
                Rate = 1080;
                break;
            case ResolutionType.Max:
                Rate = height;
                break;
            default:
                break;
        }
        LastResolutionType = Type;
        // Caps the target at native height, so High on a screen 720 pixels tall stays at 720.
        if (Rate > height)
        {
            Rate = height;
        }
        // Width scales by the same ratio as height. On a 1920 by 1080 screen, Medium gives Rate
        // 720 and width 1920 / (1080 / 720) = 1280, so 1280 by 720.
        Screen.SetResolution((int)(width / (((float)height) / Rate)), (int)Rate, true);
    }

    //Lock
    void OnApplicationPause(bool paused)
    {
        if (paused == false)
        {
            SetResolution(LastResolutionType);
        }
    }
}
