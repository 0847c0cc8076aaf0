using UnityEngine;

/// <summary>
/// The two scenes, built as Unity would load them: only the objects, components and fields that
/// the scripts in each scene look up, all in place before any of them wakes. Sizes and places
/// follow the scripts' own numbers: obstacles spawn at x 1.2 with their gap centre at -0.45 to
/// 0.55, scroll 0.0065 a frame and go at x below -1; the player starts at (-0.3, 0) and a jump
/// rises about 0.21.
/// </summary>
public static class Scenes
{
    public static void Build(string name)
    {
        if (name == "sceneHome") BuildHome();
        else if (name == "sceneBattle") BuildBattle();
    }

    static void BuildHome()
    {
        GameObject scene = new GameObject("Scene") { tag = "Scene" };
        HomeSceneControl control = scene.AddComponent<HomeSceneControl>();
        control.bak_front1 = Child(scene, "Front1", 0f, 0f).transform;
        control.bak_front2 = Child(scene, "Front2", 1.9f, 0f).transform;

        new GameObject("Hero") { tag = "Player" };

        HomeManager manager = new GameObject("HomeManager").AddComponent<HomeManager>();
        manager.Sound_Pay = new AudioClip("pay");
        manager.Sound_Error = new AudioClip("error");
        manager.Sound_Badges = new AudioClip("badge");
    }

    static void BuildBattle()
    {
        GameObject scene = new GameObject("Scene") { tag = "Scene" };
        WallControl walls = scene.AddComponent<WallControl>();
        walls.bak1_trans = Child(scene, "Back", 0f, 0f).transform;
        walls.bak_front1 = Child(scene, "Front1", 0f, 0f).transform;
        walls.bak_front2 = Child(scene, "Front2", 1.9f, 0f).transform;
        walls.ZhuziParent = Child(scene, "Obstacles", 0f, 0f).transform;

        // The obstacle template lies under an inactive holder, so only its copies wake.
        GameObject templates = new GameObject("Templates");
        templates.SetActive(false);
        GameObject zhuzi = Child(templates, "Zhuzi", 1.2f, 0f);
        Box(Child(zhuzi, "WallTop", 0f, 1.25f, "Wall"), 0.2f, 2f);
        Box(Child(zhuzi, "WallBottom", 0f, -1.25f, "Wall"), 0.2f, 2f);
        Box(Child(zhuzi, "Gap", 0f, 0f, "Score"), 0.02f, 0.5f);
        GameObject item = Child(zhuzi, "Item", 0f, 0f, "Item");
        CircleCollider2D pickup = item.AddComponent<CircleCollider2D>();
        pickup.radius = 0.1f;
        pickup.isTrigger = true;
        ZhuziControl obstacle = zhuzi.AddComponent<ZhuziControl>();
        obstacle.Trans = zhuzi.transform;
        obstacle.Item = item;
        obstacle.ItemSprite = item.AddComponent<SpriteRenderer>();
        obstacle.New = Child(item, "New", 0f, 0.15f);
        walls.Zhuzi = zhuzi;
        walls.ZhuziTrans = zhuzi.transform;

        GameObject player = new GameObject("Player") { tag = "Player" };
        PlayerControl control = player.AddComponent<PlayerControl>();
        control.Trans = player.transform;
        control.Anim = player.AddComponent<Animator>();
        control.BornPoint = new Vector3(-0.3f, 0f, 0f);
        control.SoundJump = new AudioClip("jump");
        control.SoundDeath = new AudioClip("death");
        control.SoundDeath2 = new AudioClip("death2");
        control.SoundDeath3 = new AudioClip("death3");
        control.SoundDeath4 = new AudioClip("death4");
        control.SoundPass = new AudioClip("pass");
        control.SoundItem = new AudioClip("item");
        control.SoundItemNew = new AudioClip("item_new");
        control.SoundItemFinish = new AudioClip("item_finish");
        control.SoundPoint = new AudioClip("point");
        control.SoundAchieve = new AudioClip("achieve");
        player.AddComponent<CircleCollider2D>().radius = 0.05f;
        player.AddComponent<Rigidbody2D>();

        Box(new GameObject("Ground") { tag = "Wall" }, 10f, 0.2f).transform.localPosition = new Vector3(0f, -1f, 0f);

        new GameObject("BattleManager").AddComponent<BattleManager>();
    }

    static GameObject Child(GameObject parent, string name, float x, float y, string tag = "Untagged")
    {
        GameObject go = new GameObject(name) { tag = tag };
        go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, 0f);
        return go;
    }

    static GameObject Box(GameObject go, float width, float height)
    {
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = true;
        return go;
    }
}
