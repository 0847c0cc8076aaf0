/*
 * One badge slot on the shop page. UpdateData uses the enum value of BadgesName as the index into
 * BadgesDataManager, colours the price by whether the player's points cover it, and then switches
 * the slot's look between not bought and bought.
 */
using UnityEngine;

public class UI_Home_Sub_Shop : MonoBehaviour {
	public enum_Badges BadgesName;
	
	public UIEventListener Button;

	public UISprite Icon;
	public GameObject Icon_shadow;

	public UISprite Button_bak;
	public GameObject Button_bak_shadow;
	public GameObject Button_name;
	public GameObject Button_icon;
	public GameObject Button_value;
	public UILabel Button_value_label;

	/// <summary>
	/// 更新数据（价值，是否可购买）
	/// </summary>
	public void UpdateData()
	{
		int index = (int)BadgesName;
		int val = BadgesDataManager.Get_BadgesData(index).Value;

		//现有金币数量 会 购买该Shop上的徽章，就 显示
		if(PlayerDataManager.GetPoint() >= val)
		{
			this.Button_value_label.color = Color.white;
		}
		else
		{
			this.Button_value_label.color = Color.red;
		}
		this.Button_value_label.text = val.ToString();

		this.SetIsBuy(BadgesDataManager.Get_BadgesData(index).isGet);
	}
	/// <summary>
	/// 设置购买状态
	/// </summary>
	/// <param name="isBuy"></param>
	void SetIsBuy(bool isBuy)
	{
		// Slots not yet bought are blacked out, with the shadows and name hidden and the price
		// icon and value shown; bought slots reverse each of these settings.
		if(!isBuy)
		{
			//icon
			this.Icon.color = Color.black;
			UI_Manager.SetActive(Icon_shadow, false);
			//button
			this.Button_bak.color = Color.black;
			UI_Manager.SetActive(Button_bak_shadow, false);
			UI_Manager.SetActive(Button_name, false);
			UI_Manager.SetActive(Button_icon, true);
			UI_Manager.SetActive(Button_value, true);
		}
		else
		{
			//icon
			this.Icon.color = Color.white;
			UI_Manager.SetActive(Icon_shadow, true);
			//button
			this.Button_bak.color = Color.white;
			UI_Manager.SetActive(Button_bak_shadow, true);
			UI_Manager.SetActive(Button_name, true);
			UI_Manager.SetActive(Button_icon, false);
			UI_Manager.SetActive(Button_value, false);
		}
	}
}
