// 预制体: 代替 Unity 的 Prefab/ItemPrefab, Prefab/BallPrefab 与 Prefab/EnemyPrefab, 只放脚本用到的子物体与组件.
using UnityEngine;
using UnityEngine.UI;

public static class Items
{
    public static void Register()
    {
        // Register itself builds nothing: each path is paired with a builder delegate through
        // Kit.Prefab, and the delegate is not invoked here.
        Kit.Prefab("Prefab/ItemPrefab/Item", Item);
        Kit.Prefab("Prefab/ItemPrefab/ChessPieceCashItem", ChessPiece);
        Kit.Prefab("Prefab/ItemPrefab/SynthesisAni", SynthesisAni);
        Kit.Prefab("Prefab/ItemPrefab/missonItem", MissonItem);
        // These inline builders need only one script. Add<T> also creates named child objects for
        // that script's unset public engine fields.
        Kit.Prefab("Prefab/ItemPrefab/walletDataItem", () => Kit.Obj("walletDataItem").Add<walletDataItem>().gameObject);
        Kit.Prefab("Prefab/ItemPrefab/HPIcon_effItem", () => Kit.Obj("HPIcon_effItem").Add<Image>().Add<RedPackeffItem>().gameObject);
        Kit.Prefab("Prefab/ItemPrefab/RedBoxNews", () => Kit.Obj("RedBoxNews").Add<RedBoxNews>().gameObject);
        Kit.Prefab("Prefab/ItemPrefab/NewsTipsItem", () => Kit.Obj("NewsTipsItem").Add<commonTips>().gameObject);
        Kit.Prefab("Prefab/BallPrefab/Ball", Ball);
        // 方块: 方的与斜放的 (MapMgr 把数字转正)
        Kit.Prefab("Prefab/EnemyPrefab/Enemy1", () => Enemy("Enemy1", 0));
        // The two enemy prefabs differ only in their name and a 45-degree Z rotation, and both are
        // built by the same Enemy method.
        Kit.Prefab("Prefab/EnemyPrefab/Enemy2", () => Enemy("Enemy2", 45));
    }

    // 合成区的球: 触发器 Hide 进入 HideItem, Show 进入 Show; HideItem 播完 (2.5 秒) 才接受 Show,
    // 所以 ItemBall 在 HideItem 里满 2 秒时能解锁格子
    static GameObject Item()
    {
        GameObject go = Kit.Obj("Item");
        Animator ani = go.AddComponent<Animator>();
        ani.transitions["Hide"] = "HideItem";
        ani.transitions["Show"] = "Show";
        ani.exitTimes["HideItem"] = 2.5f;
        // HideItem scales the ball to zero. The player refuses tap, click, drag and type on any
        // object whose lossyScale.x is 0, so a hidden ball cannot be clicked.
        ani.scales["HideItem"] = Vector3.zero;
        ani.scales["Show"] = Vector3.one;
        // Add, unlike AddComponent, gives ItemBall's unset public engine fields child objects
        // named after those fields.
        go.Add<ItemBall>();
        return go;
    }

    static GameObject ChessPiece()
    {
        GameObject go = Kit.Obj("ChessPieceCashItem");
        go.AddComponent<ChessPieceCashItem>();
        Scenes.Caption(go, "红包");
        return go;
    }

    // 合成动画: 播完时的动画事件调用 PlayAniOver
    static GameObject SynthesisAni()
    {
        GameObject go = Kit.Obj("SynthesisAni");
        go.AddComponent<Animator>().events.Add(("Idle", 0.5f, "PlayAniOver"));
        go.Add<SynthesisAni>();
        return go;
    }

    static GameObject MissonItem()
    {
        missonItem item = Kit.Obj("missonItem").Add<missonItem>();
        // Add<missonItem> has already created btnComplete, btnPass, btnGo and btnLock as children
        // through Fill, so each caption lands on an existing child.
        Scenes.Caption(item.btnComplete, "已完成");
        Scenes.Caption(item.btnPass, "领取");
        Scenes.Caption(item.btnGo, "去完成");
        Scenes.Caption(item.btnLock, "未完成");
        return item.gameObject;
    }

    // 弹球: 子物体 ImgItem 带拖尾; 碰撞体都用预制体的同一个物理材质
    static PhysicsMaterial2D ballMaterial = new PhysicsMaterial2D();
    static GameObject Ball()
    {
        GameObject go = Kit.Obj("Ball");
        go.tag = "Ball";
        // Kit.Child creates ImgItem under the ball and returns its Image. The TrailRenderer goes
        // on that child, not on the ball root.
        Image img = Kit.Child<Image>(go.transform, "ImgItem");
        img.gameObject.AddComponent<TrailRenderer>();
        go.AddComponent<CircleCollider2D>().sharedMaterial = ballMaterial;
        go.AddComponent<Rigidbody2D>();
        // Ball is added with AddComponent, so no fill runs. imgItem is assigned by hand to the
        // child made above.
        go.AddComponent<Ball>().imgItem = img;
        return go;
    }

    static GameObject Enemy(string name, float angle)
    {
        GameObject go = Kit.Obj(name);
        go.tag = "Enemy";
        // Z alone is set. For example, Enemy2 gets (0, 0, 45).
        go.transform.localEulerAngles = new Vector3(0, 0, angle);
        go.AddComponent<BoxCollider2D>();
        go.AddComponent<Animator>();
        go.Add<Enemy>();
        return go;
    }
}
