/*
 * Scales a button down while it is pressed and back up on release. At play time it attaches a
 * UITween_Scale to TweenObject, and each press or release copies that phase's curve, easing, From,
 * To and Duration into it before playing. Disabling this component stops the tween and restores
 * the release scale.
 */
using UnityEngine;

/// <summary>
/// Awake also runs in the editor, but the scale tween is only added while playing, so editing adds
/// no component.
/// </summary>
[ExecuteInEditMode]
public class UITween_ButtonScale : MonoBehaviour {

	public enum Method{
		Linear,
		BounceIn,
		BounceOut,
	}

	public GameObject TweenObject;

	[System.Serializable]
	public class class_Press
	{
		public bool UseAnimeCurve = false;
		public Method method;
		public AnimationCurve AnimeCurve = new AnimationCurve(new Keyframe(0f,0f,0f,1f), new Keyframe(1f,1f,1f,0f));
		public Vector3 From = Vector3.one;
		public Vector3 To = new Vector3(0.85f,0.85f,1f);
		public float Duration = 0.08f;
	}

	[System.Serializable]
	public class class_Release
	{
		public bool UseAnimeCurve = false;
		public Method method;
		public AnimationCurve AnimeCurve = new AnimationCurve(new Keyframe(0f,0f,0f,1f), new Keyframe(1f,1f,1f,0f));
		public Vector3 From = new Vector3(0.85f,0.85f,1f);
		public Vector3 To = Vector3.one;
		public float Duration = 0.08f;
	}
	public int TweenGroup = 100;
	public class_Press Press = new class_Press();
	public class_Release Release = new class_Release();

	UnityEngine.Transform Trans;
	UITween_Scale TweenScale;



	void Awake()
	{
		// Falls back to this GameObject; the transform is cached for OnDisable.
		if(TweenObject == null){TweenObject = gameObject;}
		Trans = TweenObject.transform;

		if(Application.isPlaying == true){
			TweenScale = TweenObject.AddComponent<UITween_Scale>();
			TweenScale.TweenGroup = TweenGroup;
			TweenScale.TweenTransformList.Add(Trans);
		}
	}


	/// <summary>
	/// True plays the Press settings and false the Release settings; ignored while this component
	/// is disabled.
	/// </summary>
	void OnPress(bool isPressed){
		if(enabled){
			PlayStart(isPressed);
		}
	}

	void OnDisable(){
		if(TweenScale != null && Trans != null){
			TweenScale.enabled = false;
			// Prevents an object disabled mid-press from staying at the pressed scale.
			Trans.localScale = Release.To; 
		}
	}


	void PlayStart(bool isForward)
	{
		if(TweenObject != null && TweenScale != null){
			if(isForward == true){
				if(Press.UseAnimeCurve == true){
					TweenScale.AnimeCurve = Press.AnimeCurve;
					TweenScale.UseAnimeCurve = true;
				}else{
					TweenScale.UseAnimeCurve = false;
				}
				TweenScale.From = Press.From;
				TweenScale.To = Press.To;
				TweenScale.Duration = Press.Duration;
				// Maps this class's enum onto UITween_Scale.Method by name, using Linear for any
				// other value.
				if(Press.method == Method.Linear){TweenScale.method = UITween_Scale.Method.Linear;}
				else if(Press.method == Method.BounceIn){TweenScale.method = UITween_Scale.Method.BounceIn;}
				else if(Press.method == Method.BounceOut){TweenScale.method = UITween_Scale.Method.BounceOut;}
				else{TweenScale.method = UITween_Scale.Method.Linear;}
				// Both phases call Play(true, true); the direction comes from Press and Release
				// swapping their From and To values.
				TweenScale.Play(true,true);
			}else{
				if(Release.UseAnimeCurve == true){
					TweenScale.AnimeCurve = Release.AnimeCurve;
					TweenScale.UseAnimeCurve = true;
				}else{
					TweenScale.UseAnimeCurve = false;
				}
				TweenScale.From = Release.From;
				TweenScale.To = Release.To;
				TweenScale.Duration = Release.Duration;
				if(Release.method == Method.Linear){TweenScale.method = UITween_Scale.Method.Linear;}
				else if(Release.method == Method.BounceIn){TweenScale.method = UITween_Scale.Method.BounceIn;}
				else if(Release.method == Method.BounceOut){TweenScale.method = UITween_Scale.Method.BounceOut;}
				else{TweenScale.method = UITween_Scale.Method.Linear;}
				TweenScale.Play(true,true);
			}
		}
	}

}
