/*
 * Drives the player in a round. After GameStart it moves the transform along a jump arc built from
 * the height, speed and frame count of the last jump, and each Jump restarts that arc from the
 * current height. Trigger contacts decide the round: a Wall kills the player, a Score marker adds
 * a coin and a point, and an Item awards coins or collection progress from the parent
 * ZhuziControl's data. Death saves records and counters, hands the body to physics with a push
 * away from the wall, plays random sounds and ends the round through BattleManager. InitData
 * restores the start state.
 */
using System.Collections;
using System.Text;
using System.Collections.Generic;
using UnityEngine;

public class PlayerControl : MonoBehaviour
{
    //游戏对象
    public Transform Trans;
    public Animator Anim;
    // 音效
    public AudioClip SoundJump;
    public AudioClip SoundDeath;
    public AudioClip SoundDeath2;
    public AudioClip SoundDeath3;
    public AudioClip SoundDeath4;
    public AudioClip SoundPass;
    public AudioClip SoundItem;
    public AudioClip SoundItemNew;
    public AudioClip SoundItemFinish;
    public AudioClip SoundPoint;
    public AudioClip SoundAchieve;

    // 调整
    public Vector3 BornPoint = Vector3.zero;
    public float Gravity = 12;
    public float JumpSpeed = 0.0225f;
    /// <summary>
    /// Scales the knockback vector applied in Death.
    /// </summary>
    public float HurtForce = 18;
    // BUG修复
    public bool Debug_CloseDeath = false;
    /// <summary>
    /// Stops the arc from moving the transform while t still advances.
    /// </summary>
    public bool Debug_CloseGravity = false;
    // 记录
    [HideInInspector]
    public static string AnimeState_Death = "Death";
    [HideInInspector]
    public static string AnimeState_GameStart = "GameStart";
    [HideInInspector]
    public int Point = 0;  // 本次获得金币
    [HideInInspector]
    public int Score = 0;  // 本次得分
    [HideInInspector]
    public int MaxScorePresent = 0;
    [HideInInspector]
    public int MaxScoreTotal = 0;
    /// <summary>
    /// Coins from this round only, while Point holds the saved running coin total.
    /// </summary>
    [HideInInspector]
    public int LastPoint = 0;  // 本次获得金币
    [HideInInspector]
    public int LastItem = 0;  // 本次获得珠子
    // 控制器
    private AudioSource Source;
    /// <summary>
    /// height is the y where the current arc began, v is its upward speed, and t counts frames
    /// since then at 60 per second.
    /// </summary>
    private float height;
    private float v;
    private float t;
    // 运行
    private bool isStart;
    private bool isPause;
    private bool isDeath;
    // 缓存
    private List<CircleCollider2D> ColliderBoxList = new List<CircleCollider2D>();
    /// <summary>
    /// One AudioSource per clip, keyed by the clip's instance ID. Each clip field needs its own
    /// distinct clip before Awake, since Dictionary.Add rejects a repeated key.
    /// </summary>
    private Dictionary<int, AudioSource> SourceList = new Dictionary<int, AudioSource>();
    private Vector3 Vct = Vector3.zero;
    private StringBuilder Text = new StringBuilder();
    private Struct_Item ItemData = new Struct_Item();
    // 初始化
    void Awake()
    {
        AddSound(SoundJump);
        AddSound(SoundDeath);
        AddSound(SoundDeath2);
        AddSound(SoundDeath3);
        AddSound(SoundDeath4);
        AddSound(SoundPass);
        AddSound(SoundItem);
        AddSound(SoundItemNew);
        AddSound(SoundItemFinish);
        AddSound(SoundPoint);
        AddSound(SoundAchieve);

        CircleCollider2D[] cols = gameObject.GetComponents<CircleCollider2D>();
        for (int i = 0; i < cols.Length; i++)
        {
            if (cols[i] != null)
            {
                ColliderBoxList.Add(cols[i]);
            }
        }
    }
    // 控制
    void Update()
    {
        // Pause skips everything, including the floor clamp.
        if (isPause)
        { return; }

        Vct = Trans.position;

        if (isStart && !isDeath)
        {
            // 不检查重力
            if (!Debug_CloseGravity)
            {
                // y = v·t − 0.5·Gravity·t²·0.0001 + height. With the defaults v 0.0225 and Gravity
                // 12, the rise peaks at t = 0.0225/0.0012 ≈ 18.75 frames, about 0.21 above the
                // jump height.
                Vct.y = v * t - (float)(0.5 * Gravity * (t * t)) * 0.0001f + height;
                Trans.position = Vct;
            }
            // t counts 60 Hz frames from deltaTime, so the arc keeps the same speed at any frame
            // rate and stops when timeScale is 0.
            t += Time.deltaTime * 60f;
        }

        // Holds the player at -5 at the lowest, including the dead body once physics takes over in
        // Death.
        if (Vct.y < -5f)
        {
            Vct.y = -5f;
            Trans.position = Vct;
        }
    }
    // 音效
    void AddSound(AudioClip clip)
    {
        Source = gameObject.AddComponent<AudioSource>();
        Source.clip = clip;
        Source.playOnAwake = false;

        SourceList.Add(clip.GetInstanceID(), Source);
    }
    void PlaySound(AudioClip clip, float volume)
    {
        SourceList[clip.GetInstanceID()].PlayOneShot(clip, volume);
    }
    void PlaySoundDelay(AudioClip clip, float volume, float t)
    {
        StartCoroutine(PlayDelay(t, clip, volume));
    }
    IEnumerator PlayDelay(float t, AudioClip clip, float volume)
    {
        yield return new WaitForSeconds(t);
        SourceList[clip.GetInstanceID()].PlayOneShot(clip, volume);
    }
    // 金币
    public void AddPoint(int val)
    {
        // Point is saved at once. The coin UI animates only for gains of 10 or more, such as the
        // 100 from a coin item.
        LastPoint += val;
        Point += val;
        PlayerDataManager.SavePoint(Point);
        BattleManager.getInstance().Set_UI_Point(Point, val >= 10);
        PlayerDataManager.SavePointTotal(PlayerDataManager.GetPointTotal() + val);
    }
    // 初始化
    public void InitData()
    {
        v = 0;
        t = 0;
        Score = 0;
        MaxScoreTotal = PlayerDataManager.GetMaxScoreTotal();
        // Point reloads from saved data, so coins carry across rounds.
        Point = PlayerDataManager.GetPoint();
        LastPoint = 0;
        LastItem = 0;

        isStart = false;
        isDeath = false;
        height = BornPoint.y;
        Trans.position = BornPoint;
        Trans.eulerAngles = Vector3.zero;
        // Colliders start as triggers and the body as kinematic, so until Death frees the body
        // only trigger contacts affect the player.
        SetCollider(false);
        rigidbody2D.isKinematic = true;
        Anim.SetBool(AnimeState_Death, false);
        Anim.SetBool(AnimeState_GameStart, false);

        BattleManager.getInstance().Set_UI_Score(Score);
        BattleManager.getInstance().Set_UI_NewRecord(false);
        BattleManager.getInstance().Set_UI_Point(Point, false);

        BattleManager.getInstance().Set_UI_ItemCollection();
        BattleManager.getInstance().Set_UI_TouchStart(true);
    }
    // 游戏开始
    public void GameStart()
    {
        if (!isStart)
        {
            Anim.SetBool(AnimeState_GameStart, true);
            isStart = true;
            // Counts one play for each round start.
            PlayerDataManager.SavePlayAmount(PlayerDataManager.GetPlayAmount() + 1);
            BattleManager.getInstance().Set_UI_TouchStart(false);
        }
    }
    // 游戏暂停
    public void GamePause()
    {
        isPause = true;
    }
    // 游戏继续
    public void GameContinue()
    {
        isPause = false;
    }
    // 游戏结束
    public void GameOver()
    {
        BattleManager.getInstance().GameOver();
        PlayerDataManager.SaveAll();
    }
    // 玩家跳跃
    public void Jump()
    {
        if (!isDeath)
        {
            // Restarts the arc from the current height, so every jump adds the same rise wherever
            // the player is.
            height = Trans.position.y;
            v = JumpSpeed;
            t = 0;

            PlaySound(SoundJump, 0.85f);
            PlayerDataManager.SaveTouchAmount(PlayerDataManager.GetTouchAmount() + 1);
        }
    }
    // 玩家死亡
    public void Death(Transform Killer)
    {
        if (!isDeath)
        {
            isDeath = true;

            // The round score feeds the session best, which feeds the saved best. For example,
            // rounds scoring 7 then 4 leave MaxScorePresent at 7, and 7 is saved only if the saved
            // best was lower.
            if (Score > MaxScorePresent)
            {
                MaxScorePresent = Score;
            }
            if (MaxScorePresent > MaxScoreTotal)
            {
                MaxScoreTotal = MaxScorePresent;
                PlayerDataManager.SaveMaxScoreTotal(MaxScoreTotal);
            }
            PlayerDataManager.SaveGrossScore(PlayerDataManager.GetGrossScore() + Score);
            PlayerDataManager.SaveRecentPoint(Score);
            PlayerDataManager.SaveDeathAmount(PlayerDataManager.GetDeathAmount() + 1);
            // Physics takes over, and Update stops driving the arc once isDeath is set.
            rigidbody2D.isKinematic = false;

            // 屏蔽Z轴
            Vector3 vct = Trans.position - Killer.position + Vector3.up * 5;
            // Example: player at x 0 and wall at x 0.5 give f = -0.5, beyond 0.02, so 2 more to
            // the left is added to the push.
            float f = Trans.position.x - Killer.position.x;
            if (f < 0 && Mathf.Abs(f) > 0.02f)
            {
                vct += Vector3.left * 2;
            }

            rigidbody2D.AddForce(vct * HurtForce);
            Anim.SetBool(AnimeState_Death, true);

            // Random.Range with ints excludes the upper bound. SoundDeath plays with a 2 in 3
            // chance, otherwise SoundDeath2, and then there is a 1 in 4 chance of a delayed extra
            // sound.
            if (Random.Range(0, 3) > 0)
            {
                PlaySound(SoundDeath, 0.5f);
            }
            else
            {
                PlaySound(SoundDeath2, 0.5f);
            }

            if (Random.Range(0, 4) == 0)
            {
                if (Random.Range(0, 3) > 0)
                {
                    PlaySoundDelay(SoundDeath3, 0.5f, 0.08f);
                }
                else
                {
                    PlaySoundDelay(SoundDeath4, 0.5f, 0.05f);
                }
            }

            GameOver();
        }
    }

    // 触发器判定
    void OnTriggerEnter2D(Collider2D col)
    {
        if (isStart && col.gameObject.CompareTag("Wall"))
        {
            if (!Debug_CloseDeath)
            {
                // Death ignores repeat calls, so later wall contacts in the same round do nothing.
                Death(col.transform);
            }
        }
        else if (isStart && !isDeath && col.gameObject.CompareTag("Score"))
        {
            // Deactivating the marker stops it from triggering again.
            col.gameObject.SetActive(false);
            AddPoint(1);
            Score += 1;
            BattleManager.getInstance().Set_UI_Score(Score);

            // Reaching exactly the session best plays the achieve sound. The record banner shows
            // when the score equals the saved best; for example, with a saved best of 20 it
            // appears at score 20.
            if (Score == MaxScorePresent && MaxScorePresent > 0)
            {
                PlaySound(SoundAchieve, 1f);
            }
            else
            {
                PlaySound(SoundPass, 1f);
            }

            if (Score == MaxScoreTotal && MaxScoreTotal > 0)
            {
                BattleManager.getInstance().Set_UI_NewRecord(true);
            }
        }
        else if (isStart && col.gameObject.CompareTag("Item"))
        {
            col.gameObject.SetActive(false);
            // The item data comes from the ZhuziControl on the collider's parent, which
            // WallControl filled through SetItemData.
            ItemData = col.transform.parent.gameObject.GetComponent<ZhuziControl>().ItemData;

            // ID 0 is the coin item, worth 100 coins.
            if (ItemData.ID == 0)
            {
                AddPoint(100);
                PlaySound(SoundPoint, 0.35f);
            }
            else
            {
                if (!ItemData.isGet)
                {
                    BattleManager.getInstance().Set_UI_Tips_GetNewItem(ItemData.Name);
                    PlaySound(SoundItemNew, 0.7f);
                }
                else
                {
                    // Amount is the count before this pickup. With a target of 5 and Amount 4,
                    // this pickup completes the set; otherwise the tip reads, for example, "name
                    // 3/5".
                    if (ItemData.Amount + 1 >= ItemDataManager.Get_ItemCollectionAmount())
                    {
                        BattleManager.getInstance().Set_UI_Tips_ItemCollectionComplete(ItemData.Name);
                        PlaySound(SoundItemFinish, 1f);
                    }
                    else
                    {
                        Text.Length = 0;
                        BattleManager.getInstance().Set_UI_Tips_GetItem(Text.Append(ItemData.Name).Append(" ").Append(ItemDataManager.Get_ItemData(ItemData.ID).Amount + 1).Append("/").Append(ItemDataManager.Get_ItemCollectionAmount()).ToString());
                        PlaySound(SoundItem, 0.6f);
                    }
                }
                LastItem++;
            }

            // This also runs for coins, marking ID 0 as got and raising its amount.
            ItemDataManager.Set_ItemData_isGet(ItemData.ID, true);
            ItemDataManager.Set_ItemData_Amount(ItemData.ID, ItemData.Amount + 1);
            BattleManager.getInstance().Set_UI_ItemCollection();
        }
    }
    // 碰撞器状态开关
    public void SetCollider(bool isCollider)
    {
        for (int i = 0; i < ColliderBoxList.Count; i++)
        {
            if (ColliderBoxList[i] != null)
            {
                ColliderBoxList[i].isTrigger = !isCollider;
            }
        }
    }
}
