/*
 * Fills one row of the item list from ItemDataManager. Collected items show their sprite, name,
 * description and progress toward the shared collection amount, and items not yet collected show
 * placeholders with zero progress.
 */
using UnityEngine;

public class UI_Home_Sub_Item : MonoBehaviour {
	public GameObject go;
	public Transform trans;

	public UISprite icon;
	public UILabel label_name;
	public UILabel label_info;
	public UILabel label_value;

	public void SetData(int ID)
	{
		Struct_Item item = ItemDataManager.Get_ItemData(ID);
		int val = ItemDataManager.Get_ItemCollectionAmount();
		if(item.isGet)
		{
			this.icon.spriteName = item.SpriteName;
			this.label_name.text = item.Name;
			this.label_info.text = item.Info;
			// With Amount 3 and a required amount of 10 the label reads "3/10"; at 10 or more it
			// reads "CLEAR" with the gradient switched on.
			if(item.Amount < val)
			{
				this.label_value.text = item.Amount + "/" + val;
				this.label_value.applyGradient = false;
			}
			else
			{
				this.label_value.text = "CLEAR";
				this.label_value.applyGradient = true;
			}
		}
		else
		{
			this.icon.spriteName = "unknown";
			this.label_name.text = "???";
			this.label_info.text = "尚未获得该道具";
			this.label_value.text = "0/"+val;
		}
	}
}
