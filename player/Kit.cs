// 播放器的构建工具: 代替 Unity 编辑器里的场景与预制体, 在代码里搭出脚本要找的物体.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Kit
{
    // 新建物体, 挂在 parent 下, 本地坐标 (x, y)
    public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0)
    {
        // With no parent, the local position set below is also the object's top-level position.
        // The position is reset to (x, y, 0) in either case.
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    // 加组件, 并为它未设的公有引擎字段造子物体 (以字段命名), 如同预制体在检视面板里交给它的
    public static T Add<T>(this GameObject go) where T : Component
    {
        // An existing component is reused only if its runtime type is exactly T. If
        // GetComponent<T> finds a subclass, a new T is added. Either way, Fill runs on the result.
        T c = go.GetComponent<T>() is T had && typeof(T) == had.GetType() ? had : go.AddComponent<T>();
        Fill(c);
        return c;
    }
    public static T Add<T>(this Component c) where T : Component { return c.gameObject.Add<T>(); }

    public static T Child<T>(Transform parent, string name, float x = 0, float y = 0) where T : Component
    {
        return Obj(name, parent, x, y).Add<T>();
    }

    static bool Fillable(Type t)
    {
        string ns = t.Namespace ?? "";
        // A field is fillable if it is a GameObject, or a Component type whose namespace starts
        // with UnityEngine or is DragonBones. Types with no namespace are read as "" and are never
        // fillable unless they are GameObject.
        return t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t) && (ns.StartsWith("UnityEngine") || ns == "DragonBones");
    }

    public static void Fill(Component c)
    {
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            // A field is skipped if its type is not fillable or it already holds a live object.
            // Object's bool conversion makes a destroyed reference count as empty.
            if (!Fillable(f.FieldType) || f.GetValue(c) is UnityEngine.Object o && o) continue;
            GameObject child = Obj(f.Name, c.transform);
            // The child is named after the field. A GameObject field gets the child itself; any
            // other field gets a component of the field's type on the child, which is filled
            // recursively.
            f.SetValue(c, f.FieldType == typeof(GameObject) ? (object)child : child.Add(f.FieldType));
        }
    }
    static Component Add(this GameObject go, Type t)
    {
        // A Transform or RectTransform field reuses the child's own transform, because
        // AddComponent would make a second one.
        Component c = t == typeof(Transform) || t == typeof(RectTransform) ? go.transform : go.AddComponent(t);
        Fill(c);
        return c;
    }

    public static void Prefab(string path, Func<GameObject> build) { Resources.RegisterPrefab(path, build); }

    public static string PathOf(Transform t)
    {
        // The path is built recursively from the root down. A Text lbTips under TipsParent,
        // NewplayerMaskMgr and CanvasMask gives "CanvasMask/NewplayerMaskMgr/TipsParent/lbTips".
        return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
    }

    // 路径: 名字或斜杠路径, 某段可以是子物体序号; 只找激活的物体
    public static GameObject Find(string path)
    {
        string[] segs = path.Trim('/').Split('/');
        // A leading slash limits the first segment to objects that have no parent. Without it, an
        // object with that name at any depth can start the walk.
        IEnumerable<GameObject> firsts = Engine.All.Where(g => g.name == segs[0] && (!path.StartsWith("/") || g.transform.parent == null));
        // Active candidates are tried first. Inactive ones are still walked, but the final check
        // rejects them.
        foreach (GameObject first in firsts.OrderBy(g => g.activeInHierarchy ? 0 : 1))
        {
            Transform cur = first.transform;
            foreach (string seg in segs.Skip(1))
            {
                if (cur == null) break;
                // A numeric segment is a child index, and an index past childCount yields null,
                // which ends the walk. This means a child whose name is all digits can only be
                // reached by index. Among same-named children, active ones win.
                cur = int.TryParse(seg, out int i) ? (i < cur.childCount ? cur.GetChild(i) : null)
                    : cur.Cast<Transform>().OrderBy(c => c.gameObject.activeInHierarchy ? 0 : 1).FirstOrDefault(c => c.name == seg);
            }
            // The first start whose walk ends on an active object wins. Null means no candidate
            // qualified.
            if (cur != null && cur.gameObject.activeInHierarchy) return cur.gameObject;
        }
        return null;
    }
}
