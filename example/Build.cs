using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Small helpers that build objects as a scene or a prefab holds them.</summary>
public static class Build
{
    public static GameObject Obj(string name, GameObject parent = null, Vector3? at = null, string tag = null)
    {
        var go = new GameObject(name);
        if (tag != null) go.tag = tag;
        if (parent != null) go.transform.SetParent(parent.transform, false);
        if (at.HasValue) go.transform.localPosition = at.Value;
        return go;
    }

    public static T Add<T>(this GameObject go, Action<T> init) where T : Component
    {
        var c = go.AddComponent<T>();
        init(c);
        return c;
    }

    /// <summary>A blank mesh of the given size standing on the object's origin, with its renderer.</summary>
    public static GameObject Model(this GameObject go, Vector3 size)
    {
        go.AddComponent<MeshFilter>().sharedMesh = new Mesh { name = go.name, bounds = new Bounds(Vector3.up * size.y / 2, size) };
        go.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Standard"));
        return go;
    }

    /// <summary>The day cycle on an object: a sky sphere that it returns, the sun and moon axes
    /// with the sun's light, the day counter and the SunController.</summary>
    public static GameObject DayCycle(GameObject on, GameObject player, float dayLong, Text dayText = null)
    {
        var sky = Obj("Sky", null, Vector3.zero).Model(Vector3.one * 100);
        var sunAxis = Obj("SunAxis"); var moonAxis = Obj("MoonAxis");
        var sun = Obj("Sun", sunAxis).AddComponent<Light>();
        on.Add<DayCounterScript>(d => d.dayText = dayText);
        on.Add<SunController>(s =>
        {
            s.dayLong = dayLong; s.sunAxis = sunAxis; s.moonAxis = moonAxis; s.player = player; s.skySphere = sky; s.sun = sun;
            s.material = sky.GetComponent<Renderer>().sharedMaterial;
        });
        return sky;
    }

    public static BoxCollider Box(this GameObject go, Vector3 size, bool trigger = false) =>
        go.Add<BoxCollider>(b => { b.size = size; b.center = Vector3.up * size.y / 2; b.isTrigger = trigger; });

    public static SphereCollider Sphere(this GameObject go, float radius, bool trigger = true) =>
        go.Add<SphereCollider>(s => { s.radius = radius; s.isTrigger = trigger; });

    public static AudioClip Clip(string name, float seconds = 1f) => AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
    public static AnimationClip Anim(string name, float seconds = 1f) => new AnimationClip { name = name, length = seconds };
    public static Sprite Icon(string name) { var s = Sprite.Create(new Texture2D(64, 64), new Rect(0, 0, 64, 64), Vector2.one / 2); s.name = name; return s; }

    public static Image Image(string name, GameObject parent) => Obj(name, parent).AddComponent<Image>();
    public static Text Text(string name, GameObject parent) => Obj(name, parent).AddComponent<Text>();

    /// <summary>A button with its label, icon and frame children (index 0, 1, 2) and a click action.</summary>
    public static Button Button(string name, GameObject parent, Action onClick = null)
    {
        var b = Obj(name, parent).AddComponent<Button>();
        Text("Label", b.gameObject);
        Image("Icon", b.gameObject);
        Image("Frame", b.gameObject);
        if (onClick != null) b.onClick.AddListener(() => onClick());
        return b;
    }

    public static Slider Slider(string name, GameObject parent, float min, float max, Action<float> onChange, float value = 0)
    {
        var s = Obj(name, parent).Add<Slider>(x => { x.minValue = min; x.maxValue = max; x.wholeNumbers = true; x.value = value; });
        s.onValueChanged.AddListener(v => onChange(v));
        return s;
    }

    /// <summary>The animator's controller, as the controller asset would map its states.</summary>
    public static Animator Animator(GameObject go, RuntimeAnimatorController controller) =>
        go.Add<Animator>(a => a.runtimeAnimatorController = controller);

    public static Func<Animator, bool> State(int n) => a => a.GetInteger("state") == n;
}
