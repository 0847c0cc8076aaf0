/*
 * Static entry point for the tips UI. Each call first makes sure a root exists through
 * UI_Manager.Create_Tips, which sends the new root back through InitData to fill Data. Close
 * destroys the root and clears this class's references and UI_Manager's, so the next call builds a
 * fresh root.
 */
using UnityEngine;

public class UI_Tips_Manager : MonoBehaviour
{
	private static GameObject LastCreateUI = null;
	private static UI_Tips_Data Data;
	private static UI_Tips_Data GetData()
	{
		if (LastCreateUI == null)
		{
			UI_Manager.getInstance().Create_Tips();
		}
		return Data;
	}
	public static void InitData(GameObject go)
	{
		if (go != null)
		{
			Data = go.GetComponent<UI_Tips_Data>();
			LastCreateUI = go;
		}
	}
	public static void Set_Achieve_Show(string str)
	{
		GetData().Set_Achieve_Show(str);
	}
	public static void Set_TipsGet_Show(string str)
	{
		GetData().Set_TipsGet_Show(str);
	}
	public static void Open()
	{
		GetData().Open();
	}
	public static void Close()
	{
		GetData().Close();
		Data = null;
		LastCreateUI = null;
		UI_Manager.getInstance().Destroy_Tips();
	}
}
