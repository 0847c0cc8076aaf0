/*
 * Runs in edit mode as well as play mode. When GetComponentNow is set, the next Update gathers the
 * child cameras, viewports, event cameras, box colliders and panels, including inactive ones, into
 * lists. It applies fixed defaults to the event cameras, colliders and panels, then clears the
 * flag. SetComponentNow re-reads the screen size the same way. In play mode, Awake raises the
 * click threshold of each listed event camera on high-DPI screens and then disables the component,
 * so Update stops running.
 */
using UnityEngine;
using UnityEngine.Rendering;
using System.Collections.Generic;

[ExecuteInEditMode]
public class UI_Root_Manager : MonoBehaviour
{
// -- Property ----------------------------------------------------------------
	[HideInInspector] public float UIReference_DPI = 160;
	[HideInInspector] public float UIReference_DPI_Offset = 0.4f;
	[HideInInspector] public float UIReference_DPI_Default = 40;

	public Camera MainCamera;
	public float MainCameraWidth;
	public float MainCameraHeight;

	public List<Camera> CameraList = new List<Camera>();
	public List<UIViewport> ViewportList = new List<UIViewport>();
	public List<UICamera> UICameraList = new List<UICamera>();
	[HideInInspector] public List<BoxCollider> ColliderList = new List<BoxCollider>();
	public List<UIPanel> PanelList = new List<UIPanel>();

	public bool GetComponentNow = false;
	public bool SetComponentNow = false;
	private int Count = 0;

// -- Event -------------------------------------------------------------------
    void Awake()
    {
        MainCameraWidth = Screen.width;
        MainCameraHeight = Screen.height;
		if (Screen.dpi > UIReference_DPI)
		{
			// Awake does not search for cameras; it uses the UICameraList saved from an earlier
			// GetComponentNow pass.
			Count = UICameraList.Count;
			for (int i=0; i<Count; i++)
			{
                if (UICameraList[i] != null)
				{
					// With the default values, the threshold grows linearly above 160 dpi: at 320
					// dpi it is (320-160)*0.4+40 = 104. At or below the reference DPI, the saved
					// thresholds are left alone.
					UICameraList[i].touchClickThreshold = (Screen.dpi-UIReference_DPI)*UIReference_DPI_Offset + UIReference_DPI_Default;
				}
			}
		}

		if (Application.isPlaying)
		{
			this.enabled = false;
		}
    }
// -- Method ------------------------------------------------------------------
	void Update()
	{
		if (GetComponentNow == true)
		{
			GetComponentNow = false;
			// -- UI Camera --
            CameraList.Clear();
	        // Passing true includes inactive children, and the Contains checks keep each component
	        // from being listed twice.
	        Camera[] ThisComponents_Camera = this.gameObject.GetComponentsInChildren<Camera>(true);
            foreach (Camera Temp in ThisComponents_Camera)
			{
				if (Temp != null && !CameraList.Contains(Temp))
				{
                    CameraList.Add(Temp);
				}
			}
			
            ViewportList.Clear();
            UIViewport[] ThisComponents_UIViewport = this.gameObject.GetComponentsInChildren<UIViewport>(true);
            foreach (UIViewport Temp in ThisComponents_UIViewport)
			{
				if (Temp != null && !ViewportList.Contains(Temp))
				{
                    ViewportList.Add(Temp);
				}
			}
			// UI Event Camera
			UICameraList.Clear();
		    UICamera[] ThisComponents_UICamera = this.gameObject.GetComponentsInChildren<UICamera>(true);
            foreach (UICamera Temp in ThisComponents_UICamera)
			{
				if (Temp != null && !UICameraList.Contains(Temp))
				{
                    UICameraList.Add(Temp);
                    // Each gathering pass resets every event camera to these values, overwriting
                    // any that were set by hand.
                    Temp.debug = false;
                    Temp.stickyTooltip = false;
                    Temp.useKeyboard = false;
                    Temp.useController = false;
                    Temp.tooltipDelay = 0;
					Temp.rangeDistance = -1;
					Temp.touchDragThreshold = UIReference_DPI_Default;
					Temp.touchClickThreshold = UIReference_DPI_Default;
					// Logs a warning, pointing at the camera's object, for each of these three
					// event types.
					if (Temp.eventType == UICamera.EventType.World_3D)
					{
						Debug.LogWarning("You've used the World_3D UICamera!!",Temp.gameObject);
					}
					if (Temp.eventType == UICamera.EventType.World_2D)
					{
						Debug.LogWarning("You've used the World_2D UICamera!!",Temp.gameObject);
					}
					if (Temp.eventType == UICamera.EventType.UI_2D)
					{
						Debug.LogWarning("You've used the UI_2D UICamera!!",Temp.gameObject);
					}
				}
			}
			// UI trigger Collider
            ColliderList.Clear();
            BoxCollider[] ThisComponents_BoxCollider = this.gameObject.GetComponentsInChildren<BoxCollider>(true);
            foreach (BoxCollider Temp in ThisComponents_BoxCollider)
			{
				if (Temp != null && !ColliderList.Contains(Temp))
				{
                    ColliderList.Add(Temp);
					// Every child BoxCollider is made a trigger.
					Temp.isTrigger = true;
				}
			}
			// UI Panel
			PanelList.Clear();
			UIPanel[] ThisComponents_Panel = this.gameObject.GetComponentsInChildren<UIPanel>(true);
			foreach (UIPanel Temp in ThisComponents_Panel)
			{
				if (Temp != null && !PanelList.Contains(Temp))
				{
					PanelList.Add(Temp);
					Temp.showInPanelTool = false;
				}
			}
		}
		if (SetComponentNow == true)
		{
			SetComponentNow = false;
			// -- Reset --
			MainCameraWidth = Screen.width;
			MainCameraHeight = Screen.height;
		}
	}
}
