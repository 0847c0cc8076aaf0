/*
 * Sits on the tips UI root: it forwards show requests to its UI_Tips_Update, activates the root on
 * Open, and destroys the root on Close.
 */
using UnityEngine;

public class UI_Tips_Data : MonoBehaviour
{
// Variable -------------------------------------------------------------------
	public UI_Tips_Update Data;

// Method ---------------------------------------------------------------------
	public void Set_Achieve_Show(string str)
	{
		Data.Set_Achieve_Show(str);
	}
	public void Set_TipsGet_Show(string str)
	{
		Data.Set_TipsGet_Show(str);
	}
	public void Open()
	{
		UI_Manager.SetActive(gameObject, true);
	}
	public void Close()
	{
		Destroy(gameObject);
	}
}
