/*
 * Static helpers for UI widgets cover bar sizing, tween setup and playback, laying objects out in
 * a row, spawning prefabs under a parent, clamped percentages and digit-grouped numbers. A
 * singleton, found in the scene or created on first use, loads each UI root prefab from Resources
 * when it is first needed and keeps one live root per screen. Each Create_X call instantiates its
 * root once, passes it to the matching UI_X_Manager.InitData, and returns the cached object on
 * later calls. Destroy_X only clears the cached reference; destroying the object itself is done
 * elsewhere, as UI_Tips_Manager.Close does through UI_Tips_Data.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;

public class UI_Manager : MonoBehaviour
{
	/// <summary>
	/// Holds the singleton, filled lazily by getInstance.
	/// </summary>
	private static UI_Manager Instance;
	public GameObject LastCreateUIObject = null;
	/// <summary>
	/// Prefab caches filled by InstantiateObject; Resources.Load runs only while the matching field
	/// is still null.
	/// </summary>
	public Object ResObject_Battle = null;
	public Object ResObject_Fade = null;
	public Object ResObject_Tips = null;
	public Object ResObject_Home = null;
	public Object ResObject_Message = null;

	/// <summary>
	/// Live UI roots, one per screen; while a field is non-null, its Create_X call returns it
	/// instead of building another.
	/// </summary>
	public GameObject mBattle;
	public GameObject mHome;
	public GameObject mFade;
	public GameObject mTips;
	public GameObject mMessage;

	public static System.Random GetRandom = new System.Random();
	/// <summary>
	/// A shared scratch buffer used by the CreateObject overloads that build names. It is cleared
	/// before each use, so each call starts from an empty string.
	/// </summary>
	private static StringBuilder Text = new StringBuilder();

	/// <summary>
	/// Calls SetActive only when the state would actually change; go must not be null.
	/// </summary>
	public static void SetActive(GameObject go, bool isActive)
	{
		if (go.activeSelf != isActive)
		{
			go.SetActive(isActive);
		}
	}
    /// <summary>
    /// Sizes a sprite along one axis, from mixSize at ratio 0 to maxSize at ratio 1. The ratio is
    /// clamped only from above, and the int cast truncates the result. Example: mix 10, max 110,
    /// ratio 0.5 gives 60 pixels.
    /// </summary>
    public static void SetSpriteBar(UISprite Sprite, UI_Enum_Direction Dir, float mixSize, float maxSize, float ratio)
    {
        if (Sprite != null)
        {
			if (ratio > 1)
			{
				ratio = 1;
			}
			int length = (int)(mixSize + (maxSize - mixSize) * ratio);
			if (Dir == UI_Enum_Direction.Horizontal)
			{
				Sprite.width = length;
			}
			else
			{
            	Sprite.height = length;
			}
        }
    }
	/// <summary>
	/// Uses the same interpolation to set the localScale of the chosen axis and keeps the other two
	/// axes. The float result is clamped to at least 0, so the scale never turns negative. Example:
	/// mix 0, max 1, ratio 0.25 gives 0.25.
	/// </summary>
	public static void SetSpriteBar(Transform SpriteTrans, UI_Enum_Direction Dir, float mixSize, float maxSize, float ratio)
	{
		if (SpriteTrans != null)
		{
			if (ratio > 1)
			{
				ratio = 1;
			}
			float length = mixSize + (maxSize - mixSize) * ratio;
			if (length <= 0)
			{
				length = 0;
			}
			if (Dir == UI_Enum_Direction.Horizontal)
			{
				SpriteTrans.localScale = new Vector3(length, SpriteTrans.localScale.y, SpriteTrans.localScale.z);
			}
			else
			{
				SpriteTrans.localScale = new Vector3(SpriteTrans.localScale.x, length, SpriteTrans.localScale.z);
			}
		}
	}
	/// <summary>
	/// Points a UIButtonMessage at a method name on target; Button must not be null.
	/// </summary>
	public static void SetButtonEvent(UIButtonMessage Button, GameObject target, string name)
	{
		Button.target = target;
		Button.functionName = name;
	}

	/// <summary>
	/// Places active, non-null objects in list order at 0, Distance, 2*Distance and so on along one
	/// axis, keeping their other coordinates. Skipped entries leave no gap. Example: with A active,
	/// B inactive, C active and Distance -40, A goes to 0 and C to -40. Any direction other than
	/// Vertical lays objects out along x.
	/// </summary>
	public static void SetGameObjectListSort(List<GameObject> ObjectList, UI_Enum_Direction Type, float Distance)
	{
		GameObject TempGameObject = null;
		Transform TempTransform;
		Vector3 TransPostion;
		int count = 0;
		int Length = ObjectList.Count;
		if (Type == UI_Enum_Direction.Vertical)
		{
			for (int i = 0; i < Length; i++)
			{
				TempGameObject = ObjectList[i];
				if (TempGameObject != null && TempGameObject.activeSelf)
				{
					TempTransform = TempGameObject.transform;
					TransPostion = TempTransform.localPosition;

					TempGameObject.transform.localPosition = new Vector3(TransPostion.x, count * Distance, TransPostion.z);
					count++;
				}
			}
		}
		else
		{
			for (int i = 0; i < Length; i++)
			{
				TempGameObject = ObjectList[i];
				if (TempGameObject != null && TempGameObject.activeSelf)
				{
					TempTransform = TempGameObject.transform;
					TransPostion = TempTransform.localPosition;

					TempGameObject.transform.localPosition = new Vector3(count * Distance, TransPostion.y, TransPostion.z);
					count++;
				}
			}
		}
	}
	/// <summary>
	/// Array overload; it follows the same layout rule as the List version.
	/// </summary>
	public static void SetGameObjectListSort(GameObject[] ObjectList, UI_Enum_Direction Type, float Distance)
	{
		GameObject TempGameObject = null;
		Transform TempTransform;
		Vector3 TransPostion;
		int count = 0;
		int Length = ObjectList.Length;
		if (Type == UI_Enum_Direction.Vertical)
		{
			for (int i = 0; i < Length; i++)
			{
				TempGameObject = ObjectList[i];
				if (TempGameObject != null && TempGameObject.activeSelf)
				{
					TempTransform = TempGameObject.transform;
					TransPostion = TempTransform.localPosition;

					TempGameObject.transform.localPosition = new Vector3(TransPostion.x, count * Distance, TransPostion.z);
					count++;
				}
			}
		}
		else
		{
			for (int i = 0; i < Length; i++)
			{
				TempGameObject = ObjectList[i];
				if (TempGameObject != null && TempGameObject.activeSelf)
				{
					TempTransform = TempGameObject.transform;
					TransPostion = TempTransform.localPosition;

					TempGameObject.transform.localPosition = new Vector3(count * Distance, TransPostion.y, TransPostion.z);
					count++;
				}
			}
		}
	}

	/// <summary>
	/// Copies every setting onto the tween without playing it; a null tween is ignored. The
	/// TweenPosition and TweenScale overloads below do the same with Vector3 endpoints.
	/// </summary>
	public static void SetTween(TweenAlpha tw, UITweener.Method method, UITweener.Style style, bool IsIgnoreTimeScale, float delay, float duration, int TweenGroup, float Tween_From, float Tween_To)
	{
		if (tw != null)
		{
			tw.method = method;
			tw.style = style;
			tw.ignoreTimeScale = IsIgnoreTimeScale;
			tw.delay = delay;
			tw.duration = duration;
			tw.tweenGroup = TweenGroup;
			tw.from = Tween_From;
			tw.to = Tween_To;
		}
	}
	public static void SetTween(TweenPosition tw, UITweener.Method method, UITweener.Style style, bool IsIgnoreTimeScale, float delay, float duration, int TweenGroup, Vector3 Tween_From, Vector3 Tween_To)
	{
		if (tw != null)
		{
			tw.method = method;
			tw.style = style;
			tw.ignoreTimeScale = IsIgnoreTimeScale;
			tw.delay = delay;
			tw.duration = duration;
			tw.tweenGroup = TweenGroup;
			tw.from = Tween_From;
			tw.to = Tween_To;
		}
	}
	public static void SetTween(TweenScale tw, UITweener.Method method, UITweener.Style style, bool IsIgnoreTimeScale, float delay, float duration, int TweenGroup, Vector3 Tween_From, Vector3 Tween_To)
	{
		if (tw != null)
		{
			tw.method = method;
			tw.style = style;
			tw.ignoreTimeScale = IsIgnoreTimeScale;
			tw.delay = delay;
			tw.duration = duration;
			tw.tweenGroup = TweenGroup;
			tw.from = Tween_From;
			tw.to = Tween_To;
		}
	}

	/// <summary>
	/// Plays one tween, first calling ResetToBeginning when resetOnPlay is set; a null tween is
	/// ignored.
	/// </summary>
	public static void PlayTween(UITweener tw, bool forward, bool resetOnPlay)
	{
		if (tw != null)
		{
			if (resetOnPlay == true)
			{
				tw.ResetToBeginning();
			}
			tw.Play(forward);
		}
	}
	/// <summary>
	/// Plays only when the tween's tweenGroup equals TweenGroup; otherwise nothing happens.
	/// </summary>
	public static void PlayTween(UITweener tw, int TweenGroup, bool forward, bool resetOnPlay)
	{
		if (tw != null && tw.tweenGroup == TweenGroup)
		{
			if (resetOnPlay == true)
			{
				tw.ResetToBeginning();
			}
			tw.Play(forward);
		}
	}
	/// <summary>
	/// Overwrites the tween's finish receiver and method name before playing, replacing any earlier
	/// ones.
	/// </summary>
	public static void PlayTween(UITweener tw, bool forward, bool resetOnPlay, GameObject eventReceiver, string callWhenFinished)
	{
		if (tw != null)
		{
			if (resetOnPlay == true)
			{
				tw.ResetToBeginning();
			}
			tw.eventReceiver = eventReceiver;
			tw.callWhenFinished = callWhenFinished;
			tw.Play(forward);
		}
	}
	public static void PlayTween(UITweener tw, int TweenGroup, bool forward, bool resetOnPlay, GameObject eventReceiver, string callWhenFinished)
	{
		if (tw != null && tw.tweenGroup == TweenGroup)
		{
			if (resetOnPlay == true)
			{
				tw.ResetToBeginning();
			}
			tw.eventReceiver = eventReceiver;
			tw.callWhenFinished = callWhenFinished;
			tw.Play(forward);
		}
	}
	/// <summary>
	/// Plays every UITweener on TargetObject itself, whatever its group; child objects are not
	/// searched.
	/// </summary>
	public static void PlayTweens(GameObject TargetObject, bool forward, bool resetOnPlay)
	{
		if (TargetObject != null)
		{
			UITweener tw = null;
			UITweener[] TempComponents = TargetObject.GetComponents<UITweener>();
			for (int i = 0; i < TempComponents.Length; i++)
			{
				tw = TempComponents[i];
				if (tw != null)
				{
					if (resetOnPlay == true)
					{
						tw.ResetToBeginning();
					}
					tw.Play(forward);
				}
			}
		}
	}
	/// <summary>
	/// Plays only the tweens whose tweenGroup equals TweenGroup and leaves the others untouched.
	/// </summary>
	public static void PlayTweens(GameObject TargetObject, int TweenGroup, bool forward, bool resetOnPlay)
	{
		if (TargetObject != null)
		{
			UITweener tw = null;
			UITweener[] TempComponents = TargetObject.GetComponents<UITweener>();
			for (int i = 0; i < TempComponents.Length; i++)
			{
				tw = TempComponents[i];
				if (tw != null && tw.tweenGroup == TweenGroup)
				{
					if (resetOnPlay == true)
					{
						tw.ResetToBeginning();
					}
					tw.Play(forward);
				}
			}
		}
	}
	/// <summary>
	/// Gives each matched tween the same receiver and method name before playing it.
	/// </summary>
	public static void PlayTweens(GameObject TargetObject, int TweenGroup, bool forward, bool resetOnPlay, GameObject eventReceiver, string callWhenFinished)
	{
		if (TargetObject != null)
		{
			UITweener tw = null;
			UITweener[] TempComponents = TargetObject.GetComponents<UITweener>();
			for (int i = 0; i < TempComponents.Length; i++)
			{
				tw = TempComponents[i];
				if (tw != null && tw.tweenGroup == TweenGroup)
				{
					if (resetOnPlay == true)
					{
						tw.ResetToBeginning();
					}
					tw.eventReceiver = eventReceiver;
					tw.callWhenFinished = callWhenFinished;
					tw.Play(forward);
				}
			}
		}
	}
	/// <summary>
	/// Instantiates obj, renames it when name isn't null, and parents it under parent. Local scale
	/// and position are set after parenting, so they reset to 1 and to zero relative to the new
	/// parent.
	/// </summary>
	public static GameObject CreateObject(GameObject obj, string name, Transform parent)
	{
		GameObject Create_Obj = Instantiate(obj) as GameObject;
		if (name != null)
		{
			Create_Obj.name = name;
		}
		Transform parentTargetTrans = Create_Obj.transform;
		parentTargetTrans.parent = parent;
		parentTargetTrans.localScale = new Vector3(1, 1, 1);
		parentTargetTrans.localPosition = new Vector3(0, 0, 0);
		return Create_Obj;
	}
	/// <summary>
	/// Adds a two-digit suffix built from the last two decimal digits of name_index: "Item" with 7
	/// gives "Item_07", and with 123 gives "Item_23".
	/// </summary>
	public static GameObject CreateObject(GameObject obj, string name, int name_index, Transform parent)
	{
		Text.Length = 0;
		GameObject Create_Obj = Instantiate(obj) as GameObject;
		if (name != null)
		{
			Create_Obj.name = Text.Append(name).Append("_").Append((name_index/10)%10).Append(name_index%10).ToString();
		}
		Transform parentTargetTrans = Create_Obj.transform;
		parentTargetTrans.parent = parent;
		parentTargetTrans.localScale = new Vector3(1, 1, 1);
		parentTargetTrans.localPosition = new Vector3(0, 0, 0);
		return Create_Obj;
	}
	/// <summary>
	/// Works like the first overload, but the local scale and position come from the caller instead
	/// of being reset.
	/// </summary>
	public static GameObject CreateObject(GameObject obj, string name, Transform parent, float scale_x, float scale_y, float scale_z, float loc_x, float loc_y, float loc_z)
	{
		GameObject Create_Obj = Instantiate(obj) as GameObject;
		if (name != null)
		{
			Create_Obj.name = name;
		}
		Transform parentTargetTrans = Create_Obj.transform;
		parentTargetTrans.parent = parent;
		parentTargetTrans.localScale = new Vector3(scale_x, scale_y, scale_z);
		parentTargetTrans.localPosition = new Vector3(loc_x, loc_y, loc_z);
		return Create_Obj;
	}
	/// <summary>
	/// Combines the two-digit name suffix with a caller-given local scale and position.
	/// </summary>
	public static GameObject CreateObject(GameObject obj, string name, int name_index, Transform parent, float scale_x, float scale_y, float scale_z, float loc_x, float loc_y, float loc_z)
	{
		Text.Length = 0;
		GameObject Create_Obj = Instantiate(obj) as GameObject;
		if (name != null)
		{
			Create_Obj.name = Text.Append(name).Append("_").Append((name_index/10)%10).Append(name_index%10).ToString();
		}
		Transform parentTargetTrans = Create_Obj.transform;
		parentTargetTrans.parent = parent;
		parentTargetTrans.localScale = new Vector3(scale_x, scale_y, scale_z);
		parentTargetTrans.localPosition = new Vector3(loc_x, loc_y, loc_z);
		return Create_Obj;
	}

	/// <summary>
	/// Returns present/max clamped to the range 0 to 1. A zero or negative input returns 0 before
	/// any division by zero can happen. Example: 30 of 120 gives 0.25, and 150 of 120 gives 1.
	/// </summary>
	public static float GetPercent(int present, int max)
	{
		if (max <= 0 || present <= 0)
		{
			return 0;
		}
		float p = (float)present/(float)max;
		if(p>1)
		{
			return 1f;
		}
		return p;
	}
	/// <summary>
	/// Float version with the same clamping.
	/// </summary>
	public static float GetPercent(float present, float max)
	{
		if (max <= 0 || present <= 0)
		{
			return 0;
		}
		float p = present/max;
		if(p>1)
		{
			return 1f;
		}
		return p;
	}
	/// <summary>
	/// Walks the digits from the right, prepending each one, and puts a space before every third
	/// digit counted from the end. The '-' check keeps a separator from appearing after a leading
	/// minus. Examples: 1234567 gives "1 234 567", and -123456 gives "-123 456".
	/// </summary>
	public static string SetAmountFormat(int count)
	{
		string text = null;
		string tempString = count.ToString();
		int TotalLength = tempString.Length;
		for (int i = TotalLength; i > 0; i--)
		{
			if (i != TotalLength && (TotalLength - i) % 3 == 0 && tempString[i - 1] != '-')
			{
				text = (" " + text);
			}
			text = (tempString[i - 1] + text);
		}
		return text;
	}
	/// <summary>
	/// Uses the same grouping with a separator chosen by the caller, so "," turns 1234567 into
	/// "1,234,567".
	/// </summary>
	public static string SetAmountFormat(int count, string symbol)
	{
		string text = null;
		string tempString = count.ToString();
		int TotalLength = tempString.Length;
		for (int i = TotalLength; i > 0; i--)
		{
			if (i != TotalLength && (TotalLength - i) % 3 == 0 && tempString[i - 1] != '-')
			{
				text = (symbol + text);
			}
			text = (tempString[i - 1] + text);
		}
		return text;
	}

// ---------------------------------------------------------------------------

	public static UI_Manager getInstance()
    {
		// Prefers a UI_Manager already in the scene. Only if none exists does it build a
		// GameObject flagged HideAndDontSave, which keeps it out of the hierarchy and out of saved
		// scenes, and keeps it across scene loads.
		if (Instance == null)
		{
			Instance = (UI_Manager) FindObjectOfType(typeof(UI_Manager));
			
			if (Instance == null) 
			{
				GameObject temp= new GameObject();
                temp.hideFlags=HideFlags.HideAndDontSave;
				Instance = temp.AddComponent<UI_Manager>();
				DontDestroyOnLoad(temp);
			}
		}
        return Instance;
       }
	/// <summary>
	/// Each value names one UI root prefab; InstantiateObject maps it to a Resources path.
	/// </summary>
	public enum UI_ObjectType
	{
		ResObject_Battle,
		ResObject_Fade,
		ResObject_Tips,
		ResObject_Home,
		ResObject_Message

	}
	/// <summary>
	/// Loads each prefab on first request and caches it; every call makes a new instance and
	/// records it as LastCreateUIObject, which is null when the prefab can't be found.
	/// </summary>
	public GameObject InstantiateObject(UI_ObjectType Type)
	{
		Object TempObject = null;
		switch (Type)
		{
			case UI_ObjectType.ResObject_Battle:
				if (ResObject_Battle == null)
				{
					ResObject_Battle = Resources.Load("UI/Prefab/UI_Root_Battle");
				}
				TempObject = ResObject_Battle;
				break;
			case UI_ObjectType.ResObject_Fade:
				if (ResObject_Fade == null)
				{
					ResObject_Fade = Resources.Load("UI/Prefab/UI_Root_Fade");
				}
				TempObject = ResObject_Fade;
				break;
			case UI_ObjectType.ResObject_Tips:
				if (ResObject_Tips == null)
				{
					ResObject_Tips = Resources.Load("UI/Prefab/UI_Root_Tips");
				}
				TempObject = ResObject_Tips;
				break;
			case UI_ObjectType.ResObject_Home:
				if (ResObject_Home == null)
				{
					ResObject_Home = Resources.Load("UI/Prefab/UI_Root_Home");
				}
				TempObject = ResObject_Home;
				break;
			case UI_ObjectType.ResObject_Message:
				if (ResObject_Message == null)
				{
					ResObject_Message = Resources.Load("UI/Prefab/UI_Root_Message");
				}
				TempObject = ResObject_Message;
				break;
			default:
				break;
		}
		// When a prefab is missing, its cache field stays null, so every later call retries the
		// load and logs the error again.
		if (TempObject != null)
		{
			LastCreateUIObject = Instantiate(TempObject) as GameObject;
		}
		else
		{
			LastCreateUIObject = null;
			Debug.LogError("Can't find " + Type.ToString() + " !!");
		}
		return LastCreateUIObject;
	}

	public GameObject Create_Battle()
	{
		// Unity's == treats a destroyed object as null, so a root destroyed elsewhere is also
		// rebuilt here.
		if (mBattle == null)
		{
			mBattle = InstantiateObject(UI_ObjectType.ResObject_Battle);

			UI_Battle_Manager.InitData(mBattle);
		}
		return mBattle;
	}
	/// <summary>
	/// This only forgets the reference; the root stays in the scene unless it is destroyed
	/// elsewhere, and the next Create_Battle makes a new one.
	/// </summary>
	public void Destroy_Battle()
	{
		if (mBattle != null)
		{
			mBattle = null;
		}
	}
	public GameObject Create_Home()
	{
		if (mHome == null)
		{
			mHome = InstantiateObject(UI_ObjectType.ResObject_Home);
			UI_Home_Manager.InitData(mHome);
		}
		return mHome;
	}
	public void Destroy_Home()
	{
		if (mHome != null)
		{
			mHome = null;
		}
	}
	public GameObject Create_Fade()
	{
		if (mFade == null)
		{
			mFade = InstantiateObject(UI_ObjectType.ResObject_Fade);
			UI_Fade_Manager.InitData(mFade);
			// Fade, Tips and Message roots survive scene loads. Battle and Home roots go away with
			// their scene and are rebuilt on the next Create call, because their destroyed
			// references then compare equal to null.
			DontDestroyOnLoad(mFade);
		}
		return mFade;
	}
	public void Destroy_Fade()
	{
		if (mFade != null)
		{
			mFade = null;
		}
	}
	public GameObject Create_Tips()
	{
		if (mTips == null)
		{
			mTips = InstantiateObject(UI_ObjectType.ResObject_Tips);
			UI_Tips_Manager.InitData(mTips);
			DontDestroyOnLoad(mTips);
		}
		return mTips;
	}
	/// <summary>
	/// UI_Tips_Manager.Close calls this after the tips root has been destroyed through
	/// UI_Tips_Data.Close.
	/// </summary>
	public void Destroy_Tips()
	{
		if (mTips != null)
		{
			mTips = null;
		}
	}
	public GameObject Create_Message()
	{
		if (mMessage == null)
		{
			mMessage = InstantiateObject(UI_ObjectType.ResObject_Message);
			UI_Message_Manager.InitData(mMessage);
			DontDestroyOnLoad(mMessage);
		}
		return mMessage;
	}
	public void Destroy_Message()
	{
		if (mMessage != null)
		{
			mMessage = null;
		}
	}
}
