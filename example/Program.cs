/*
 * Drives the game from a console. Main sets the mail sender's host, and its port when SMTP_PORT
 * holds an integer. It then starts a scene and feeds each input line to Command until input ends
 * or Host.QuitRequested turns true. Command dispatches on the first word. The call, get and set
 * commands go through Member to a method, field or property of a named object, its transform or a
 * component. Convert turns argument text into the needed type, and Show formats results. An
 * exception from any line is printed and the loop continues; a TargetInvocationException is
 * replaced by the exception thrown inside the invoked method.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The host's part: registers the placeholder assets and the scenes, loads the game scene (level 1,
/// or "Samples" with that argument), runs frames, and takes a player's commands, one a line.
/// </summary>
public static class Program
{
    /// <summary>
    /// The frame length in seconds, passed to Host.Step and Host.Run.
    /// </summary>
    const float FrameTime = 0.05f;

    public static void Main(string[] args)
    {
        SimpleBarkSenderSystem.SMTP_HOST = "localhost";
        // The port keeps its existing value unless the variable parses as an integer.
        if (int.TryParse(Environment.GetEnvironmentVariable("SMTP_PORT"), out var port)) SimpleBarkSenderSystem.SMTP_PORT = port;
        // A "Samples" argument anywhere picks the samples scene; otherwise the "Game" scene loads.
        Start(args.Contains("Samples") ? "Samples" : "Game");
        Console.WriteLine("> ready: wait SECONDS | call OBJECT METHOD [ARG...] | get OBJECT MEMBER | set OBJECT MEMBER VALUE | move OBJECT X Y Z | axis NAME VALUE | button NAME");
        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            // Blank lines and lines starting with # are skipped.
            if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
            // Splitting drops empty entries, so extra spaces between words have no effect.
            try { Console.WriteLine("> " + Command(line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries))); }
            catch (Exception e) { Console.WriteLine("> error: " + (e is TargetInvocationException t ? t.InnerException : e).Message); }
        }
    }

    /// <summary>Registers assets and scenes, loads the scene and runs its first frame.</summary>
    public static void Start(string scene)
    {
        // Assets are registered first because the scene builders read the prefab fields that
        // Register sets.
        Assets.Register();
        Host.RegisterScene(1, "Game", GameScene.Build);
        Host.RegisterScene(2, "Samples", SamplesScene.Build);
        Host.LoadScene(scene);
        Host.Step(FrameTime);
    }

    public static string Command(string[] c)
    {
        switch (c[0])
        {
            // "wait 2" passes 2 seconds and the frame time to Host.Run. It then reports the time,
            // plus the position when a Player exists, plus the stats when that Player also has
            // PlayerStats.
            case "wait":
                Host.Run(Float(c[1]), FrameTime);
                var p = Find("Player");
                var s = p?.GetComponent<PlayerStats>();
                return $"time {Time.time:F1}" + (p == null ? "" : $", player at {p.transform.position}") +
                    (s == null ? "" : $", health {s.curHealth:F1}, food {s.curEat:F1}, warmth {s.curWarmLevel:F1}, gold {s.goldValue}, crystals {s.crystalValue}");
            case "call":
                // Uses the first public method with that name and exactly one parameter per extra
                // word. For example, "call Player PlayerAttack.AttackButtonClick" finds the
                // zero-parameter method on PlayerAttack.
                var (target, method) = Member(Find(c[1]), c[2], (t, n) => t.GetMethods().FirstOrDefault(m => m.Name == n && m.GetParameters().Length == c.Length - 3));
                var parameters = ((MethodInfo)method).GetParameters();
                var result = ((MethodInfo)method).Invoke(target, c.Skip(3).Select((a, i) => Convert(a, parameters[i].ParameterType)).ToArray());
                return c[1] + "." + c[2] + (result == null ? " done" : " = " + Show(result));
            case "get":
                // get also sees non-public instance fields, and falls back to a public property
                // when no field matches.
                var (owner, member) = Member(Find(c[1]), c[2], (t, n) => (MemberInfo)t.GetField(n, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance) ?? t.GetProperty(n));
                return c[1] + "." + c[2] + " = " + Show(member is FieldInfo f ? f.GetValue(owner) : ((PropertyInfo)member).GetValue(owner));
            case "set":
                // set finds public fields first and then properties. All remaining words are
                // joined, so a Vector3 such as "1 2 3" reaches Convert whole.
                var (obj, m2) = Member(Find(c[1]), c[2], (t, n) => (MemberInfo)t.GetField(n) ?? t.GetProperty(n));
                var value = string.Join(" ", c.Skip(3));
                if (m2 is FieldInfo fi) fi.SetValue(obj, Convert(value, fi.FieldType));
                else ((PropertyInfo)m2).SetValue(obj, Convert(value, ((PropertyInfo)m2).PropertyType));
                return c[1] + "." + c[2] + " set to " + value;
            case "move":
                // Sets the world position, not the local one.
                Find(c[1]).transform.position = new Vector3(Float(c[2]), Float(c[3]), Float(c[4]));
                return c[1] + " at " + Find(c[1]).transform.position;
            case "axis":
                Host.SetAxis(c[1], Float(c[2]));
                return "axis " + c[1] + " = " + c[2];
            case "button":
                Host.PressButton(c[1]);
                return "button " + c[1] + " pressed";
            default:
                throw new ArgumentException("unknown command " + c[0]);
        }
    }

    /// <summary>An object of the scene by name, active or not (a path "A/B" names a child).</summary>
    public static GameObject Find(string path)
    {
        var names = path.Split('/');
        // The first name is matched among Host.SceneObjects, and the object's bool test skips
        // destroyed ones; each later name must be a direct child.
        var go = Host.SceneObjects.FirstOrDefault(g => g.name == names[0] && g) ?? throw new ArgumentException("no object " + names[0]);
        foreach (var n in names.Skip(1))
            go = go.transform.Cast<Transform>().FirstOrDefault(t => t.name == n)?.gameObject ?? throw new ArgumentException("no child " + n);
        return go;
    }

    /// <summary>A member of the object, its transform or one of its components ("Component.member"
    /// names the component).</summary>
    static (object, MemberInfo) Member(GameObject go, string name, Func<Type, string, MemberInfo> lookup)
    {
        // With "PlayerStats.curHealth", only components whose type name is PlayerStats are
        // searched. With a bare name, the object is tried first, then its transform, then each
        // component in order, and the first one with that member wins.
        var parts = name.Split('.');
        var owners = new object[] { go, go.transform }.Concat(go.GetComponents<Component>())
            .Where(o => parts.Length == 1 || o.GetType().Name == parts[0]);
        foreach (var o in owners)
        {
            var m = lookup(o.GetType(), parts.Last());
            if (m != null) return (o, m);
        }
        throw new ArgumentException("no member " + name + " on " + go.name);
    }

    static float Float(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static object Convert(string s, Type t)
    {
        // Splits on both commas and spaces, so "1,2,3" and "1 2 3" both become a Vector3.
        var v = s.Split(',', ' ').Where(x => x.Length > 0).ToArray();
        if (t == typeof(Vector3)) return new Vector3(Float(v[0]), Float(v[1]), Float(v[2]));
        if (t == typeof(Vector2)) return new Vector2(Float(v[0]), Float(v[1]));
        // Reads three values: x, y and the pointer id.
        if (t == typeof(PointerEventData)) return new PointerEventData(null) { position = new Vector2(Float(v[0]), Float(v[1])), pointerId = int.Parse(v[2]) };
        // "null" applies only to reference types; for a value type the text goes on to the parsers
        // below.
        if (s == "null" && !t.IsValueType) return null;
        if (t.IsEnum) return Enum.Parse(t, s);
        // Unity objects are named by their scene path, and a component type is fetched from the
        // object found there.
        if (typeof(UnityEngine.Object).IsAssignableFrom(t))
        {
            var go = Find(s);
            return t == typeof(GameObject) ? go : go.GetComponent(t);
        }
        return System.Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Floats show at most three decimals. Collections other than strings print each element
    /// through Show, inside brackets. Inventory entries show as name, count and durability.
    /// </summary>
    static string Show(object v) => v switch
    {
        null => "null",
        float f => f.ToString("0.###", CultureInfo.InvariantCulture),
        System.Collections.IEnumerable e when !(v is string) => "[" + string.Join(", ", e.Cast<object>().Select(Show)) + "]",
        ContentOfInventory i => $"{i.name} x{i.count} ({i.durability})",
        _ => System.Convert.ToString(v, CultureInfo.InvariantCulture),
    };
}
