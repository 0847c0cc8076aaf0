/*
 * Drives the home screen's four pages (Play, Badges, Item and Record) and their widgets. Menu and
 * action buttons get click handlers, the Play and Record labels receive formatted values, and shop
 * slots are refreshed and bound by badge. Item rows are created from a template the first time
 * item data is requested. SwitchPage shows exactly one page and remembers it, which lets the Item
 * page reset its list camera only when the page is entered.
 */
using UnityEngine;

public class UI_Home_Update : MonoBehaviour {
	public enum enum_Page
	{
		Play,
		Badges,
		Item,
		Record
	}

	/// <summary>
	/// Capacity of the item row arrays; item IDs used as indexes must stay below it.
	/// </summary>
	static int Item_length = 100;

	//集合
	public UI_Home_Sub_Shop[] Shop_SubList = new UI_Home_Sub_Shop[9];
	/// <summary>
	/// Slot i holds the row for item ID i; slot 0 is never filled because rows start at ID 1.
	/// </summary>
	GameObject[] Item_list = new GameObject[Item_length];
	UI_Home_Sub_Item[] Item_list_sub = new UI_Home_Sub_Item[Item_length];

	//菜单按钮
	public UIEventListener Menu_Play_button;
	public UIEventListener Menu_Shop_button;
	public UIEventListener Menu_Pay_button;
	public UIEventListener Menu_Record_button;
	//界面
	public GameObject Page;
	public GameObject Page_Play;	//Play界面
	public GameObject Page_Shop;	//Badges界面
	public GameObject Page_Item;	//Item界面
	public GameObject Page_Record;	//Record界面
	//Play界面
	public UIEventListener Play_button_start;
	public UILabel Play_label_score;
	public UILabel Play_label_point;
	public UILabel Play_label_item;
	//Record界面
	public UILabel Record_label_highest;
	public UILabel Record_label_point;
	public UILabel Record_label_pointtotal;
	public UILabel Record_label_mean;
	public UILabel Record_label_touch;
	public UILabel Record_label_play;
	public UILabel Record_label_item;
	public UILabel Record_label_badges;
	public UILabel Record_label_gametime;
	//Badges界面
	public UIGrid Shop_grid;
	//Item界面
	public UIGrid Item_grid;
	public Transform Item_parent;
	public GameObject Item_go;
	public Transform Item_cam_viewTL;
	public Transform Item_cam_trans;

	/// <summary>
	/// Set once Set_Item_InitData has run, after which later calls do nothing for the life of this
	/// component.
	/// </summary>
	bool Item_isInit = false;
	/// <summary>
	/// Starts as Play, the enum's default value, so the first switch to Item counts as a change of
	/// page.
	/// </summary>
	enum_Page Last_Page;

	//==============menu=================
	void Awake()
	{
		Item_list.Initialize();
		Item_list_sub.Initialize();

		// Width grows with the aspect ratio above 0.5625: a 1080x1920 screen gives 156, 1080x1620
		// (about 0.667) gives about 186, and 3:4 (0.75) gives 210. The result is clamped to the
		// range 156 to 210.
		float cell_width = 156 + ((float)UnityEngine.Screen.width/UnityEngine.Screen.height - 0.5625f) * 288;
		if(cell_width < 156)
		{
			cell_width = 156f;
		}
		else if(cell_width > 210)
		{
			cell_width = 210f;
		}
		this.Shop_grid.cellWidth = cell_width;
	}

	/// <summary>
	/// 设置切换到“Play”界面的按钮效果
	/// </summary>
	public void Set_MenuButton_Play(UIEventListener.VoidEvent fun)
	{
		this.Menu_Play_button.onClickVoidEvent = fun;
	}
	/// <summary>
	/// 设置切换到“Badges”界面的按钮效果
	/// </summary>
	public void Set_MenuButton_Shop(UIEventListener.VoidEvent fun)
	{
		this.Menu_Shop_button.onClickVoidEvent = fun;
	}
	/// <summary>
	/// 设置切换到“Item”界面的按钮效果
	/// </summary>
	public void Set_MenuButton_Item(UIEventListener.VoidEvent fun)
	{
		// The Item menu button is the field named Menu_Pay_button.
		this.Menu_Pay_button.onClickVoidEvent = fun;
	}
	/// <summary>
	/// 设置切换到“Record”界面的按钮效果
	/// </summary>
	public void Set_MenuButton_Record(UIEventListener.VoidEvent fun)
	{
		this.Menu_Record_button.onClickVoidEvent = fun;
	}

	//==============play=================
	/// <summary>
	/// 设置开始游戏的按钮效果
	/// </summary>
	public void Set_Play_Button_Start(UIEventListener.VoidEvent fun)
	{
		this.Play_button_start.onClickVoidEvent = fun;
	}
	/// <summary>
	/// 设置上次游戏的得分
	/// </summary>
	public void Set_Play_Score(int val)
	{
		this.Play_label_score.text = val.ToString();
	}
	/// <summary>
	/// 设置上次获得的点数
	/// </summary>
	public void Set_Play_Point(int val)
	{
		this.Play_label_point.text = "Point " + val.ToString();
	}
	/// <summary>
	/// 设置上次获得的道具
	/// </summary>
	public void Set_Play_Item(float val)
	{
		// val is a 0 to 1 fraction: 0.25 shows "Item 25.0%".
		this.Play_label_item.text = "Item " + (val*100f).ToString("f1") + "%";
	}

	//===============record===============
	/// <summary>
	/// 设置记录-最高分
	/// </summary>
	public void Set_Record_HighestScore(int val)
	{
		this.Record_label_highest.text = val.ToString();
	}
	/// <summary>
	/// 设置记录-获得点数
	/// </summary>
	public void Set_Record_Point(int val)
	{
		this.Record_label_point.text = val.ToString();
	}
	/// <summary>
	/// 设置记录-点数总计
	/// </summary>
	public void Set_Record_PointTotal(int val)
	{
		this.Record_label_pointtotal.text = val.ToString();
	}
	/// <summary>
	/// 设置记录-时间奖励
	/// </summary>
	public void Set_Record_Mean(float val)
	{
		// Shown with one decimal and no percent sign, unlike the fraction-based labels.
		this.Record_label_mean.text = val.ToString("f1");
	}
	/// <summary>
	/// 设置记录-点击次数
	/// </summary>
	public void Set_Record_Touch(int val)
	{
		this.Record_label_touch.text = val.ToString();
	}
	/// <summary>
	/// 设置记录-游玩次数
	/// </summary>
	public void Set_Record_Play(int val)
	{
		this.Record_label_play.text = val.ToString();
	}
	/// <summary>
	/// 设置记录-道具收集百分比
	/// </summary>
	public void Set_Record_Item(float val)
	{
		// The fraction is multiplied by 100 and shown with one decimal: 0.5 gives "50.0%".
		this.Record_label_item.text = (val*100f).ToString("f1")+"%";
	}
	/// <summary>
	/// 设置记录-徽章收集百分比
	/// </summary>
	public void Set_Record_Badges(float val)
	{
		this.Record_label_badges.text = (val*100f).ToString("f1")+"%";
	}
	/// <summary>
	/// 设置记录-累计游戏时间
	/// </summary>
	public void Set_Record_GameTime(int sec)
	{
		System.TimeSpan ts = new System.TimeSpan(0, 0, sec);

		// TotalHours is used instead of Hours so time past a day stays in hours: 3725 s gives 1
		// hour 2 minutes, and 90000 s gives 25 hours 0 minutes; leftover seconds are dropped.
		this.Record_label_gametime.text = (int)ts.TotalHours + "小时" + ts.Minutes +"分";
	}

	//============shop================
	/// <summary>
	/// 设置Shop状态
	/// </summary>
	public void Set_Shop_UpdateData()
	{
		int l = this.Shop_SubList.Length;
		for(int i=0; i<l; i++)
		{
			// Empty entries in the serialized array are skipped.
			if(this.Shop_SubList[i] != null)
			{
				this.Shop_SubList[i].UpdateData();
			}
		}
	}
	/// <summary>
	/// 设置Shop的按钮
	/// </summary>
	public void Set_Shop_Button(int index, UIEventListener.ObjectEvent fun, object par)
	{
		int l = this.Shop_SubList.Length;
		for(int i=0; i<l; i++)
		{
			// Matching is by badge value, so a slot's position in the array does not matter, and
			// every slot with that badge gets the same handler and parameter.
			if(this.Shop_SubList[i] != null && (int)this.Shop_SubList[i].BadgesName == index)
			{
				this.Shop_SubList[i].Button.onClickObjectEvent = fun;
				this.Shop_SubList[i].Button.parameter = par;
			}
		}
	}

	//============Item================
	/// <summary>
	/// 初始化筛选数据
	/// </summary>
	public void Set_Item_InitData()
	{
		// Rows are built and filled only on the first call, so later changes to item data are not
		// redrawn by this method.
		if(!(this.Item_isInit))
		{
			int len = ItemDataManager.Get_ItemLength();
			GameObject go = null;
			
			// IDs start at 1, so a Get_ItemLength of 5 shows rows 1 to 4.
			for(int i=1; i<len; i++)
			{
				go = this.Item_list[i];
				// A row is created from the Item_go template under Item_parent only when its slot
				// is empty, and it is filled with data either way.
				if(go == null)
				{
					go = UI_Manager.CreateObject(this.Item_go, "Item", i, this.Item_parent);
					
					this.Item_list_sub[i] = go.GetComponent<UI_Home_Sub_Item>();
					Item_list[i] = go;
				}
				this.Item_list_sub[i].SetData(i);
				UI_Manager.SetActive(go, true);
			}
			
			// Asks the grid to lay out the rows that were just activated.
			this.Item_grid.repositionNow = true;
			
			this.Item_isInit = true;
		}
	}
	void Set_Item_ResetCamera()
	{
		// Moves the list camera vertically to the negative of the top-left marker's local y, with
		// x and z set to 0.
		this.Item_cam_trans.localPosition = new Vector3(0f, -this.Item_cam_viewTL.localPosition.y, 0f);
	}
	

	/// <summary>
	/// 切换界面
	/// </summary>
	public void SwitchPage(enum_Page PageType)
	{
		switch(PageType)
		{
		case enum_Page.Play:
			UI_Manager.SetActive(this.Page_Play, true);
			UI_Manager.SetActive(this.Page_Shop, false);
			UI_Manager.SetActive(this.Page_Item, false);
			UI_Manager.SetActive(this.Page_Record, false);
			break;
		case enum_Page.Badges:
			UI_Manager.SetActive(this.Page_Play, false);
			UI_Manager.SetActive(this.Page_Shop, true);
			UI_Manager.SetActive(this.Page_Item, false);
			UI_Manager.SetActive(this.Page_Record, false);
			break;
		case enum_Page.Item:
			// The camera is reset only when arriving from another page, so selecting Item again
			// keeps the current scroll position.
			if(this.Last_Page != PageType)
			{
				this.Set_Item_ResetCamera();
			}
			UI_Manager.SetActive(this.Page_Play, false);
			UI_Manager.SetActive(this.Page_Shop, false);
			UI_Manager.SetActive(this.Page_Item, true);
			UI_Manager.SetActive(this.Page_Record, false);
			break;
		case enum_Page.Record:
			UI_Manager.SetActive(this.Page_Play, false);
			UI_Manager.SetActive(this.Page_Shop, false);
			UI_Manager.SetActive(this.Page_Item, false);
			UI_Manager.SetActive(this.Page_Record, true);
			break;
		}
		// Recorded after the switch, so the Item check above compares against the page that was
		// shown before this call.
		this.Last_Page = PageType;
	}
}
