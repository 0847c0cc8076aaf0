/*
 * Holds the static item catalogue: a table of 91 entries that InitData fills once from hard-coded
 * names, descriptions and sprite names, plus each item's saved ownership flag and amount from
 * PlayerDataManager. Most getters call InitData first, so the table fills on first use whichever
 * getter runs. The setters update the in-memory entry and write the same values through
 * PlayerDataManager. Sprites load from Resources on demand and are cached per ID, and
 * Get_ItemCollection turns the owned items' amounts into a progress ratio.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemDataManager : MonoBehaviour
{
    public ItemDataManager()
    {

    }
    //---------------ItemData-------------------------
    //Item
    private static string ItemSpritePath = "Item/";
    /// <summary>
    /// The array is sized 100 for capacity; InitData later sets the length to the 91 items it defines.
    /// </summary>
    private static int ItemLength = 100;
    /// <summary>
    /// Indexed by item ID: entry i describes item i.
    /// </summary>
    private static Struct_Item[] ItemDataList = new Struct_Item[ItemLength];
    //道具图鉴进度
    private static float ItemCollection = 0f;
    /// <summary>
    /// Per-item amount cap. PlayerDataManager clamps saved amounts to it, and Get_ItemCollection
    /// counts an item as complete at this amount.
    /// </summary>
    private static int ItemCollectionAmount = 10;
    private static bool isInit = false;
    /// <summary>
    /// Sprite cache keyed by item ID. It also stores null results, so a sprite that failed to load
    /// is not requested again.
    /// </summary>
    private static Dictionary<int, Sprite> Data_Sprite = new Dictionary<int, Sprite>();

    /// <summary>
    /// Loads the path "Item/" plus the entry's sprite name on the first request, so ID 1 loads
    /// "Item/jinbi". Later calls return the cached sprite.
    /// </summary>
    public static Sprite Get_ItemSprite(int ID)
    {
        if (isInit == false)
        {
            InitData();
        }
        Sprite result = null;
        if (Data_Sprite.TryGetValue(ID, out result) == false)
        {
            result = Resources.Load(ItemSpritePath + ItemDataList[ID].SpriteName, typeof(Sprite)) as Sprite;
            Data_Sprite[ID] = result;
        }
        return result;
    }
    public static Struct_Item[] Get_ItemDataList()
    {
        if (isInit == false)
        {
            InitData();
        }
        // Returns the live array, so changes callers make to it alter the catalogue without being
        // saved.
        return ItemDataList;
    }
    public static Struct_Item Get_ItemData(int index)
    {
        if (isInit == false)
        {
            InitData();
        }
        return ItemDataList[index];
    }
    public static int Get_ItemLength()
    {
        if (isInit == false)
        {
            InitData();
        }
        return ItemLength;
    }
    public static int Get_ItemCollectionAmount()
    {
        return ItemCollectionAmount;
    }
    public static float Get_ItemCollection()
    {
        if (isInit == false)
        {
            InitData();
        }
        int amount = 0;
        // Starts at 1, so item 0 is left out, which matches the ItemLength - 1 in the divisor.
        // Unowned items add nothing even if they hold an amount.
        for (int i = 1; i < ItemLength; i++)
        {
            if (ItemDataList[i].isGet == true)
            {
                amount += ItemDataList[i].Amount;
            }
        }
        // Example: with ItemLength 91 and a cap of 10, the divisor is 90 * 10 = 900; a total of
        // 450 gives 0.5.
        ItemCollection = (float)amount / ((ItemLength - 1) * ItemCollectionAmount);
        return ItemCollection;
    }

    /// <summary>
    /// Stores the entry at the index given by its own ID and persists its flag and amount. This
    /// setter and the two below do not call InitData first.
    /// </summary>
    public static void Set_ItemData(Struct_Item Data)
    {
        int ID = Data.ID;
        ItemDataList[ID] = Data;
        PlayerDataManager.SaveItemData_isGet(ID, Data.isGet);
        // PlayerDataManager caps the saved amount at ItemCollectionAmount, while the array keeps
        // the value as passed.
        PlayerDataManager.SaveItemData_Amount(ID, Data.Amount);
    }
    public static void Set_ItemData_isGet(int ID, bool isGet)
    {
        ItemDataList[ID].isGet = isGet;
        PlayerDataManager.SaveItemData_isGet(ID, isGet);
    }
    public static void Set_ItemData_Amount(int ID, int Amount)
    {
        ItemDataList[ID].Amount = Amount;
        PlayerDataManager.SaveItemData_Amount(ID, Amount);
    }
    public static void InitSprite()
    {
        // The bound is reread on each pass, so if the first Get_ItemSprite call triggers InitData,
        // the loop covers the 91 defined items and not 100.
        for (int i = 0; i < ItemLength; i++)
        {
            Get_ItemSprite(i);
        }
    }
    public static void InitData()
    {
        if (isInit == true)
        {
            return;
        }
        // Set before the table is filled, so any later call returns at once.
        isInit = true;

        int ID = 0;
        // Item 0 is always marked owned and never reads a saved flag; only its amount is loaded.
        ItemDataList[ID].ID = ID; ItemDataList[ID].Name = "点"; ItemDataList[ID].Info = "点数"; ItemDataList[ID].SpriteName = "dian"; ItemDataList[ID].isGet = true; ItemDataList[ID].Amount = PlayerDataManager.GetItemData_Amount(ID);
        SetData(1, "金币", "金币一枚", "jinbi");
        SetData(2, "体力药水", "能够恢复体力的药水", "tiliyaoshui");
        SetData(3, "洋伞", "紫的洋伞", "yangsan");
        SetData(4, "御币", "灵梦的御币", "yubi");
        SetData(5, "阴阳玉", "灵梦的阴阳玉", "yinyangyu");
        SetData(6, "PAD", "某个女仆的PAD", "pad");
        SetData(7, "上海人偶", "爱丽丝的上海人偶", "renou");
        SetData(8, "扫帚", "魔理沙的扫帚", "saoba");
        SetData(9, "帽子", "魔理沙的帽子", "maozi");
        SetData(10, "八卦炉", "魔理沙的八卦炉", "bagualu");
        SetData(11, "恶魔翅膀", "蕾米的恶魔翅膀", "chibang");
        SetData(12, "葱", "一根大葱", "miku");
        SetData(13, "妖精翅膀", "三妖精的翅膀", "yaojingchibang");
        SetData(14, "史记", "慧音的史记", "shiji");
        SetData(15, "葫芦", "伊吹翠香的葫芦", "hulu");
        SetData(16, "烈酒", "伊吹翠香的烈酒", "liejiu");
        SetData(17, "鬼缚枷锁", "伊吹翠香的鬼缚枷锁", "guifujiasuo");
        SetData(18, "小喇叭", "能够演奏音乐的小喇叭", "xiaolaba");
        SetData(19, "小提琴", "能够演奏音乐的小提琴", "xiaotiqin");
        SetData(20, "键盘琴", "能够演奏音乐的键盘琴", "jianpanqin");
        SetData(21, "雪人", "一个小雪人", "xueren");
        SetData(22, "折扇", "紫的折扇", "zheshan");
        SetData(23, "间隙", "紫的间隙", "jianxi");
        SetData(24, "毒药", "八意永琳研制的毒药", "duyao");
        SetData(25, "犬耳", "咲夜的犬耳", "quaner");
        SetData(26, "蝴蝶结", "灵梦的蝴蝶结", "hudiejie");
        SetData(27, "匕首", "咲夜的匕首", "bishou");
        SetData(28, "怀表", "咲夜的怀表", "huaibiao");
        SetData(29, "勺子", "一把勺子", "shaozi");
        SetData(30, "巧克力", "一块巧克力", "qiaokeli");
        SetData(31, "牛奶", "一瓶新鲜的牛奶", "niunai");
        SetData(32, "碟子", "咲夜很喜欢用的碟子", "diezi");
        SetData(33, "虾", "一条美味的虾", "xia");
        SetData(34, "悔悟之棒", "四季映姬的悔悟之棒", "huiwuzhibang");
        SetData(35, "地图", "一张地图", "ditu");
        SetData(36, "宝牌", "不是麻将里的宝牌!", "baopai");
        SetData(37, "贤者之石", "帕秋莉的贤者之石", "xianzhezhishi");
        SetData(38, "人魂灯", "幽幽子的人魂灯", "renhundeng");
        SetData(39, "樱花", "樱花的花瓣", "yinghua");
        SetData(40, "幽幽子的折扇", "和紫的折扇是一对", "youyouzizheshan");
        SetData(41, "冥纸", "幽灵的冥纸", "mingzhi");
        SetData(42, "头骨", "一个头骨", "yougu");
        SetData(43, "幽灵", "一只受惊吓的幽灵", "youling");
        SetData(44, "幽灵长袍", "在万圣节可以拿来假扮幽灵的长袍", "changpao");
        SetData(45, "背包", "荷取的背包", "beibao");
        SetData(46, "金发", "爱丽丝的金发", "jinfa");
        SetData(47, "魔导书", "爱丽丝的魔导书", "modaoshu");
        SetData(48, "魔法之丝", "爱丽丝的魔法之丝", "mofazhisi");
        SetData(49, "枫叶盾", "椛的枫叶盾", "fengyedun");
        SetData(50, "红叶", "文文的红叶", "hongye");
        SetData(51, "气息", "红美玲的气息", "qixi");
        SetData(52, "绷带", "红美玲的绷带", "bengdai");
        SetData(53, "茶", "美玲的茶杯", "cha");
        SetData(54, "尾巴", "芙兰的尾巴", "weiba");
        SetData(55, "莱瓦汀", "芙兰朵露的莱瓦汀", "laiwating");
        SetData(56, "蓬莱之药", "蓬莱山辉夜的蓬莱之药", "penglaizhiyao");
        SetData(57, "乳牙", "大小姐的乳牙", "ruya");
        SetData(58, "冈格尼尔", "蕾米莉亚的冈格尼尔", "ganggenier");
        SetData(59, "红茶", "大小姐的红茶", "hongcha");
        SetData(60, "不死鸟之羽", "藤原妹红掉落的羽毛", "businiaozhiyu");
        SetData(61, "圆木", "一块木头", "yuanmu");
        SetData(62, "粗绳", "一条粗粗的绳子", "cusheng");
        SetData(63, "兔耳", "铃仙的兔耳", "tuer");
        SetData(64, "铜币", "铜币一枚", "tongbi");
        SetData(65, "银币", "银币一枚", "yinbi");
        SetData(66, "幽香的洋伞", "和紫的洋伞是一堆的", "youxiangdeyangsan");
        SetData(67, "三色丸子", "好吃的丸子", "sansewanzi");
        SetData(68, "汉堡包", "一个巨无霸汉堡包", "hanbaobao");
        SetData(69, "草莓蛋糕", "甜甜的草莓蛋糕", "caomeidangao");
        SetData(70, "蘑菇", "生长在魔法森林里的蘑菇", "mogu");
        SetData(71, "卷纸", "香霖堂里常见的卷纸", "juanzhi");
        SetData(72, "弹弓", "玩具弹弓", "dangong");
        SetData(73, "手里剑", "锋利的手里剑", "shoulijian");
        SetData(74, "拖鞋", "家里常见的拖鞋", "tuoxie");
        SetData(75, "眼镜", "香霖堂的眼镜", "yanjing");
        SetData(76, "羽毛笔", "写东方香霖堂时所用的羽毛笔", "yumaobi");
        SetData(77, "苦无", "忍着常用的苦无", "kuwu");
        SetData(78, "镜子", "香霖堂里出售的镜子", "jingzi");
        SetData(79, "鬼面具", "扮鬼用的鬼面具", "guimianju");
        SetData(80, "楼观剑", "妖梦经常戴在腰上的观楼剑", "louguanjian");
        SetData(81, "白楼剑", "妖梦经常戴在腰上的白楼剑", "baoloujian");
        SetData(82, "贤者之书", "帕秋莉的贤者之书", "xianzhezhishu");
        SetData(83, "八目鳗", "吸血鬼的八目鳗", "bamuman");
        SetData(84, "大块肉", "举办宴会的必备食物之一", "dakuairou");
        SetData(85, "空罐", "空空的罐子", "kongguan");
        SetData(86, "藿香", "帕秋莉的藿香", "huoxiang");
        SetData(87, "黑影", "露米娅的黑影", "heiying");
        SetData(88, "火锅", "灵梦家的火锅", "huoguo");
        SetData(89, "七耀之理", "魔导书七耀之理", "qiyaozhili");
        SetData(90, "游戏手柄", "辉夜家的游戏手柄", "youxishoubing");
        // Set after the table is filled to the count of items 0 to 90; Get_ItemLength and loops
        // bounded by ItemLength use this value.
        ItemLength = 91;
    }
    /// <summary>
    /// Fills the hard-coded fields for one ID and loads its saved ownership flag and amount, which
    /// read as false and 0 when nothing has been saved.
    /// </summary>
    private static void SetData(int ID, string Name, string Info, string SpriteName)
    {
        ItemDataList[ID].ID = ID; ItemDataList[ID].Name = Name; ItemDataList[ID].Info = Info; ItemDataList[ID].SpriteName = SpriteName;
        ItemDataList[ID].isGet = PlayerDataManager.GetItemData_isGet(ID); ItemDataList[ID].Amount = PlayerDataManager.GetItemData_Amount(ID);
    }
    //--------------------------------------------
}
