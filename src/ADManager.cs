/*
 * Connects Unity to the current Android activity: finds or creates one component, fetches the
 * activity in Awake, and forwards share and banner-ad calls to Java methods on it. Every
 * forwarding method does nothing while the activity reference is null, as it stays on Windows
 * players and the Windows editor. The parameterless on… handlers only pass their own name to
 * ShowAndroidLog.
 */
using UnityEngine;

public class ADManager : MonoBehaviour
{
	static ADManager Instance;
	AndroidJavaClass jc;
	AndroidJavaObject jo;
	bool isShowAndroidLog = false;
	string LOCATION_TOP = "isTop";
	string MOGO_ID = "YOUR_MOGO_APP_ID";
	//------------------------------------------ MoGo AD method ------------------------------------------ 	
	public static ADManager getInstance()
	{
		// Reuses the cached or scene instance first; only a newly created object is marked to
		// survive scene loads.
		if (Instance == null) {
			Instance = (ADManager)FindObjectOfType (typeof(ADManager));
			if (Instance == null) {
				GameObject obj = new GameObject();
				obj.name = "ADManager";
				Instance = obj.AddComponent<ADManager>();
				DontDestroyOnLoad(obj) ;
			}
		}
		
		return Instance;
	}
	
	void Awake()
	{
		// Every platform except these three Windows targets tries to fetch the Java activity.
		if (Application.platform != RuntimePlatform.WindowsPlayer &&
		    Application.platform != RuntimePlatform.WindowsWebPlayer &&
		    Application.platform != RuntimePlatform.WindowsEditor) {
			jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			jo = jc.GetStatic<AndroidJavaObject>("currentActivity");					
		} else {
			Debug.LogWarning ("This is WindowsMode ! Can not open ADS !");
		}				
	}
	
	public void Share()
	{
		if (jo != null) {
			jo.Call ("share", "好玩的APP应用《FlappyTouhou芙兰朵露的幻想大冒险》！");
		}
	}
	
	public void CreateBannerAD()
	{
		if (jo != null) {
			// Passes the app id and the position flag, then asks Java to show its download dialog.
			jo.Call ("addBannerAd",new object[]{MOGO_ID,LOCATION_TOP});
			jo.Call ("showMogoDownloadShowDialog"); 
		}
	}
	
	public void ShowBannerAD()
	{
		if (jo != null) {
			jo.Call ("setMogoVisibility");
		}
	}
	
	public void CloseBannerAD()
	{
		if (jo != null) {
			jo.Call ("setMogoVisibilityGone"); 	
		}
	}	
	
	public void RefreshBannerAD()
	{
		if (jo != null) {
			jo.Call ("refreshAdsmogoView"); 	
		}
	}						

	//From android 
	void onAdsMogoRequestAd()
	{
		ShowAndroidLog ("onAdsMogoRequestAd");
	}
	void onAdsMogoReceiveAd() 
	{
		ShowAndroidLog ("onAdsMogoReceiveAd");
	}
	void onAdsMogoRealClickAd()
	{
		ShowAndroidLog ("onAdsMogoRealClickAd");
	}
	void onAdsMogoFailedReceiveAd()
	{
		ShowAndroidLog ("onAdsMogoFailedReceiveAd");
	}		
	void onAdsMogoCloseMogoDialog()
	{
		ShowAndroidLog ("onAdsMogoCloseMogoDialog");
	}		
	void onAdsMogoCloseAd() 
	{
		ShowAndroidLog ("onAdsMogoCloseAd");
	}
	void onAdsMogoClickAd()
	{
		ShowAndroidLog ("onAdsMogoClickAd");
	}
	void onAdsMogogetCustomEvemtPlatformAdapterClass()
	{
		ShowAndroidLog ("onAdsMogogetCustomEvemtPlatformAdapterClass");
	}	
	
	void ShowAndroidLog(string par)
	{
		// Logging reaches Java only when this flag, false by default, is turned on.
		if (isShowAndroidLog == true) {
			if (jo != null) {
				jo.Call ("showAndroidLog",par); 
			} 
		}
	}	
}
