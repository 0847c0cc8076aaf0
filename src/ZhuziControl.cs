/*
 * Holds one spawned object's item data and its child visuals. Awake caches the transform and hides
 * the item and marker children. SetItemData shows the item with the sprite for its ID, and shows
 * the marker only when the item has not been collected yet. WallControl moves the object and fills
 * its data, and PlayerControl reads the data on pickup.
 */
using UnityEngine;

public class ZhuziControl : MonoBehaviour
{
    public WallControl WallControlSub;   // WallController控制器
    public Transform Trans;              // Zhuzi自身的Trans
    public GameObject New;
    public GameObject Item;
    public SpriteRenderer ItemSprite;   // 子Item的Sprite
    // 调整
    [HideInInspector]
    public Struct_Item ItemData = new Struct_Item();
    // 运动调整
    [HideInInspector]
    public float MoveSpeed = 0.0065f;
    private bool isMoving = true;
    private Vector3 Vct = Vector3.zero;
    // 初始化
    void Awake()
    {
        Trans = transform;
        Trans.localScale = Vector3.one;
        Item.SetActive(false);
        New.SetActive(false);
        // Starts disabled, and WallControl keeps it disabled after spawning.
        enabled = false;
    }
    // 开始/暂停运动
    public void StartMoving()
    {
        isMoving = true;
    }
    public void StopMoving()
    {
        isMoving = false;
    }
    // 珠子数据
    public Struct_Item GetItemData()
    {
        return ItemData;
    }
    public void SetItemData(Struct_Item Data)
    {
        ItemData = Data;
        ItemSprite.sprite = ItemDataManager.Get_ItemSprite(Data.ID);
        // The marker shows only for items not collected before.
        New.SetActive(!Data.isGet);
        Item.SetActive(true);
    }
}
