/*
 * Spawns and scrolls the obstacle objects in LateUpdate. Once started, a countdown in 60 Hz frame
 * units spawns a new Zhuzi copy at a random height every ZhuziCreateTime frames. The current score
 * decides whether the copy carries an item and which one, and each spawn slightly enlarges a
 * background layer. On every unpaused frame, all spawned objects and two foreground layers move
 * left; objects past x -1 are destroyed, and layers past -1.9 wrap to 1.9. InitData destroys every
 * spawned object and resets the countdown and background scale.
 */
using System.Collections.Generic;
using UnityEngine;

public class WallControl : MonoBehaviour
{
    // 游戏对象
    public Transform bak1_trans;
    public Transform bak_front1;
    public Transform bak_front2;
    public GameObject Zhuzi;        // 资源
    public Transform ZhuziTrans;    // 资源
    public Transform ZhuziParent;  // 朱子父物体
    [HideInInspector]
    public List<ZhuziControl> ZhuziControlSubList = new List<ZhuziControl>();  // 记录朱子脚本
    // 调整
    public float ZhuziHeightRange = 0.5f;  // 朱子高度范围
    public float ZhuziCreateTime = 110f; // 朱子刷新时间
    public float ZhuziSpeed = 0.0065f;   // 朱子速度
    /// <summary>
    /// Item chance in percent rises from ItemPercentMin toward ItemPercentMax as the score climbs
    /// to ItemPercentStep.
    /// </summary>
    public int ItemPercentMax = 75;   // Item里出现概率最大值
    public int ItemPercentMin = 10;   // Item里出现概率最小值
    public int ItemPercentStep = 100;  // Item里出现概率的过渡分数
    // 缓存
    public static System.Random GetRandom = new System.Random();
    private GameObject go;
    private Transform trans;
    private ZhuziControl sub;
    private float t;
    private bool isStart;
    private bool isPause;
    private Vector3 Vct = Vector3.zero;
    //-------------时间尺度缩放系数
    private float timescale = 1f;
    public int DebugPercent = 0;
    // 初始化
    void Awake()
    {
        InitData();
        // The scaling happens once, in Awake, after InitData.
        ZhuziHeightRange *= 100;
    }
    public void InitData()
    {
        t = 0;
        isStart = false;
        // The background layer restarts at scale 0.3 and grows with each spawn up to 0.5.
        bak1_trans.localScale = new Vector3(0.3f, 0.3f, 1f);

        int count = ZhuziControlSubList.Count;

        if (count > 0)
        {
            for (int i = 0; i < count; i++)
            {
                if (ZhuziControlSubList[i] != null)
                {
                    GameObject.Destroy(ZhuziControlSubList[i].gameObject);
                }
            }
        }
        ZhuziControlSubList.Clear();
    }
    // 开始设置
    public void GameStart()
    {
        if (!isStart)
        {
            isStart = true;
        }
    }
    // 暂停游戏
    public void GamePause()
    {
        isPause = true;
    }
    // 继续游戏
    public void GameContinue()
    {
        isPause = false;
    }
    // 停止流动
    public void GameStop()
    {
        isStart = false;
    }
    // 开始游戏
    void LateUpdate()
    {
        if (isPause)
        { return; }
        // Frame-rate factor: 1 at 60 fps and 2 at 30 fps. The countdown and movement scale with
        // it.
        timescale = Time.deltaTime * 60f;
        
        if (isStart)
        {
            // 刷新朱子
            if (t <= 0)
            {
                go = (GameObject)Instantiate(Zhuzi);
                trans = go.transform;
                trans.parent = ZhuziParent;
                trans.localScale = Vector3.one;
                trans.localPosition = new Vector3(ZhuziTrans.localPosition.x,
                    UI_Manager.GetRandom.Next(-(int)ZhuziHeightRange, (int)ZhuziHeightRange) * 0.01f + 0.05f, 0f);
                sub = go.GetComponent<ZhuziControl>();

                ZhuziControlSubList.Add(sub);

                // 修改朱子的速度
                sub.MoveSpeed = ZhuziSpeed;

                // With the defaults 75/10/100, score 0 gives 0, which is raised to 10. Score 40
                // gives (int)(0.4·75+0.5) = 30, and 100 or more gives 75.
                int maxscore = BattleManager.getInstance().Get_PlayerScore();
                if (maxscore > ItemPercentStep)
                { maxscore = ItemPercentStep; }
                int percent = (int)(maxscore * (1f / ItemPercentStep) * ItemPercentMax + 0.5f);
                if (percent < ItemPercentMin)
                {
                    percent = ItemPercentMin;
                }
                DebugPercent = percent;
                // 按概率生成Item
                if (GetRandom.Next(0, 100) < percent)
                {
                    // 生成Item的数据
                    Struct_Item Data = new Struct_Item();
                    int itemcount = ItemDataManager.Get_ItemLength();
                    // 强制生成GET概率
                    int itemSelectID = GetRandom.Next(1, itemcount);

                    if (itemSelectID != 0)
                    {
                        // 如果收集满了就变成金币
                        if (ItemDataManager.Get_ItemData(itemSelectID).Amount >= ItemDataManager.Get_ItemCollectionAmount())
                        {
                            itemSelectID = 0;
                        }
                    }

                    // Half of all item spawns then become coins regardless.
                    if (GetRandom.Next(0, 2) == 0)
                    {
                        itemSelectID = 0;
                    }

                    // ItemID
                    Data = ItemDataManager.Get_ItemData(itemSelectID);
                    Data.isGet = ItemDataManager.Get_ItemData(itemSelectID).isGet;

                    // 设置ItemData
                    sub.SetItemData(Data);
                }

                // The component stays disabled; this class does the movement, not ZhuziControl.
                sub.enabled = false;
                go.SetActive(true);

                // The countdown restarts from the full time, and any overshoot below zero is
                // dropped.
                t = ZhuziCreateTime;

                // 设置视差大小
                if (bak1_trans.localScale.x < 0.5f)
                {
                    Vct = bak1_trans.localScale;
                    Vct.x += 0.0006f;
                    Vct.y += 0.0006f;
                    bak1_trans.localScale = Vct;
                }
            }
            else
            {
                t -= timescale;
            }

        }

        // 朱子移动
        Vct = Vector3.zero;
        Vct.x = ZhuziSpeed * timescale;
        for (int i = ZhuziControlSubList.Count - 1; i >= 0; i--)
        {
            trans = ZhuziControlSubList[i].Trans;
            if (trans != null)
            {
                // 移动朱子
                trans.localPosition -= Vct;
                // 删除已经看不到的朱子
                if (trans.localPosition.x < -1)
                {
                    // Removed from the list first, then destroyed.
                    ZhuziControlSubList.Remove(ZhuziControlSubList[i]);
                    Destroy(trans.gameObject);
                }
            }
        }

        // 运动背景
        bak_front1.localPosition -= Vct;
        // Wrapping from -1.9 to 1.9 keeps the two layers cycling.
        if (bak_front1.localPosition.x < -1.9f)
        {
            bak_front1.localPosition = new Vector3(1.9f, 0, 0);
        }
        bak_front2.localPosition -= Vct;
        if (bak_front2.localPosition.x < -1.9f)
        {
            bak_front2.localPosition = new Vector3(1.9f, 0, 0);
        }
    }
}
