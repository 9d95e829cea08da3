// Scene-building helpers: what the Unity editor does when a scene or prefab is authored.
// Objects are made, components added, and every inspector field left unset gets a blank
// placeholder, so builders only set data and the links that matter.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Object = UnityEngine.Object;

static class Build
{
    static readonly Assembly Engine = typeof(Object).Assembly;

    /// <summary>
    /// Components a class fetches with GetComponent on its own object, added before it
    /// (as [RequireComponent] or the scene author would).
    /// </summary>
    static readonly Dictionary<Type, Type[]> Needs = new Dictionary<Type, Type[]>
    {
        { typeof(Gun), new[] { typeof(AudioSource) } },
        { typeof(SoundManager), new[] { typeof(AudioSource) } },
        { typeof(MusicManager), new[] { typeof(AudioSource) } },
        { typeof(EnemyBombDroper), new[] { typeof(AudioSource) } },
        { typeof(Enemy), new[] { typeof(NavMeshAgent), typeof(AudioSource) } },
        { typeof(Loading), new[] { typeof(CanvasGroup) } },
        { typeof(GUIPauseWindow), new[] { typeof(CanvasGroup) } },
        { typeof(GUIEndGameMenu), new[] { typeof(CanvasGroup) } },
        { typeof(UIBigReward), new[] { typeof(CanvasGroup) } },
        { typeof(GUIReward), new[] { typeof(CanvasGroup) } },
        { typeof(GUIPerkAndAbilitySign), new[] { typeof(CanvasGroup) } },
        { typeof(GUIEffect), new[] { typeof(CanvasGroup) } },
        { typeof(GUITarget), new[] { typeof(CanvasGroup), typeof(Animator) } },
        { typeof(CameraShake), new[] { typeof(Animator) } },
        { typeof(CharacterManager), new[] { typeof(Animator) } },
        { typeof(MUIFooterButton), new[] { typeof(Animator) } },
        { typeof(MUIGunCard), new[] { typeof(Animator) } },
        { typeof(MUIPerkButton), new[] { typeof(Animator) } },
        { typeof(LootBox), new[] { typeof(Animator) } },
        { typeof(Parachute), new[] { typeof(Animator) } },
        { typeof(GUIDamageText), new[] { typeof(Text) } },
        { typeof(LanguageText), new[] { typeof(Text) } },
    };

    /// <summary>What the class (or a base class) needs on its own object.</summary>
    static IEnumerable<Type> Own(Type t)
    {
        for (; t != null; t = t.BaseType)
            if (Needs.TryGetValue(t, out var needs))
                foreach (var n in needs) yield return n;
    }

    public static GameObject Go(string name, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        if (!active) go.SetActive(false);
        return go;
    }

    public static GameObject Go(string name, Component parent, bool active = true) => Go(name, parent.transform, active);

    /// <summary>Adds T (after what it needs), fills its blank fields, then applies the builder's settings.</summary>
    public static T Add<T>(GameObject go, Action<T> set = null) where T : Component
    {
        foreach (var n in Own(typeof(T)))
            if (go.GetComponent(n) == null) go.AddComponent(n);
        var c = go.AddComponent<T>();
        Fill(c);
        set?.Invoke(c);
        return c;
    }

    /// <summary>A new child object named name carrying T.</summary>
    public static T Make<T>(string name, Component parent, Action<T> set = null) where T : Component
        => Add(Go(name, parent == null ? null : parent.transform), set);

    public static T Make<T>(string name, Transform parent, Action<T> set = null) where T : Component
        => Add(Go(name, parent), set);

    /// <summary>A prefab asset: a template root that never wakes; Instantiate makes live copies.</summary>
    public static T Prefab<T>(string name, Action<T> set = null) where T : Component
        => Add(GameObject.CreatePrefab(name), set);

    public static RectTransform Rect(GameObject go)
        => go.GetComponent<RectTransform>() ?? go.AddComponent<RectTransform>();

    /// <summary>A grid container: RectTransform plus GridLayoutGroup, as the panels read them.</summary>
    public static Transform Grid(string name, Component parent)
    {
        var go = Go(name, parent);
        Rect(go);
        go.AddComponent<GridLayoutGroup>();
        return go.transform;
    }

    public static Sprite Sprite(string name) => new Sprite { name = name };

    /// <summary>
    /// Fills every public field still null with a blank placeholder (never a game behaviour). A field
    /// of a type the class needs on its own object is linked to that component instead.
    /// </summary>
    public static void Fill(Component c)
    {
        var own = Own(c.GetType()).ToArray();
        foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (f.IsInitOnly) continue;
            var v = f.GetValue(c);
            if (v is Object uo ? uo != null : v != null) continue;
            var p = own.Contains(f.FieldType) ? c.GetComponent(f.FieldType)
                : Placeholder(f.FieldType, f.Name, c.transform);
            if (p != null) f.SetValue(c, p);
        }
    }

    static object Placeholder(Type t, string name, Transform parent)
    {
        if (t == typeof(string)) return "";
        if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
        if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(t);
        if (t.Assembly != Engine)
            // Unity serializes plain [Serializable] classes as values, never null.
            return t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null
                ? Activator.CreateInstance(t) : null;
        if (t == typeof(GameObject)) return Go(name, parent);
        if (t == typeof(Transform)) return Go(name, parent).transform;
        if (t == typeof(RectTransform)) return Rect(Go(name, parent));
        if (typeof(Component).IsAssignableFrom(t)) return t.IsAbstract ? null : Go(name, parent).AddComponent(t);
        if (typeof(Object).IsAssignableFrom(t) && !t.IsAbstract)
        {
            var o = (Object)Activator.CreateInstance(t, true);
            o.name = name;
            return o;
        }
        return null;
    }
}
