/*
 * Registers three scenes built in code (a menu, the level and an end scene) as the engine's build
 * list, loads the first, and then drives the game from console lines. Each line gives a frame
 * count and the keys held during those frames. Play runs the frames through Engine.Frame and
 * prints the active scene, the clock and a summary of every object. Load must run before Play,
 * because Play reports the active scene.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

// The start: makes the game's scenes in code, as the engine loads them from its build list, and
// plays them from typed keys, one line a step: a number of frames, then the keys held in them.
public static class Program
{
    public static void Main()
    {
        Load(0);
        string line;
        // The quit flag is checked before each read, so no further input is read once a frame has
        // quit the game.
        while (!Engine.Quit && (line = Console.ReadLine()) != null)
        {
            Play(line);
        }
    }

    public static void Load(int index)
    {
        // The list is filled only on the first load. Repeated loads, as the tests make, therefore
        // keep index 0 as Menu, 1 as the level and 2 as End instead of appending copies.
        if (Engine.Scenes.Count == 0)
        {
            Engine.Scenes.Add(("Menu", Menu));
            Engine.Scenes.Add(("Kitty Palace 1", Level));
            Engine.Scenes.Add(("End", End));
        }
        Engine.Load(index);
    }

    public static void Play(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        KeyCode[] keys = Enum.GetValues<KeyCode>().Where(k => words.Contains(k.ToString())).ToArray();
        // Every word after the count must be a distinct key name. "30 D" matches one key for one
        // word and runs 30 frames with D held. "5 D D" and "5 d" are refused because the matched
        // keys fall short of the words. A bare "1" runs one frame with nothing held.
        if (words.Length == 0 || !int.TryParse(words[0], out int frames) || frames < 0 || keys.Length != words.Length - 1)
        {
            Console.WriteLine("cannot read \"" + line + "\": give a number of frames, then the names of the keys held");
            return;
        }
        for (int i = 0; i < frames && !Engine.Quit; i++)
        {
            Engine.Frame(keys);
        }
        if (Engine.Quit)
        {
            Console.WriteLine("Application.Quit: the game ends");
            return;
        }
        Scene scene = SceneManager.GetActiveScene();
        Console.WriteLine($"scene {scene.buildIndex} \"{scene.name}\" time {Time.time:0.00}");
        foreach (GameObject o in Engine.Objects)
        {
            Vector3 p = o.transform.position;
            string text = $"  {o.name}: position ({p.x:0.00}, {p.y:0.00}, {p.z:0.00}) scale.x {o.transform.localScale.x}";
            if (o.GetComponent<Rigidbody2D>() is Rigidbody2D body)
            {
                text += $" velocity ({body.velocity.x:0.00}, {body.velocity.y:0.00})";
            }
            if (o.GetComponent<Animator>() is Animator animator)
            {
                // Floats print with at most three decimals and other values as they are. The state
                // reads "none" until Animator.Play has set it.
                text += " animator {" + string.Join(", ", animator.parameters.Select(a => a.Key + " " + (a.Value is float f ? f.ToString("0.###") : a.Value))) + "} state " + (animator.state ?? "none");
            }
            if (o.GetComponent<SpriteRenderer>() is SpriteRenderer renderer)
            {
                text += $" sprite {renderer.sprite?.name ?? "none"} alpha {renderer.color.a}";
            }
            if (o.GetComponent<Collider2D>() is Collider2D collider)
            {
                text += " collider " + (collider.enabled ? "on" : "off");
            }
            Console.WriteLine(text);
        }
    }

    static void Menu()
    {
        Make("Menu", "Untagged", 0, 0).AddComponent<Button>();
    }

    static void Level()
    {
        // The floor is centred at x 15, 50 wide and 1 high, so it spans x -10 to 40 with its top
        // at y 0. Each 1-high body placed at y 0.5 already rests on it.
        Collider(Make("Floor", "floor", 15, -0.5f), 50, 1);
        MakeCat(0);
        GameObject kitty = Make("Kitty", "Untagged", -1.5f, 0.5f);
        Set(kitty.AddComponent<Kitty>(), "posOffset", 1.5f).speed = 4;
        kitty.AddComponent<Rigidbody2D>();
        Collider(kitty, 1, 1);
        GameObject camera = Make("Main Camera", "MainCamera", 0, 0, -10);
        camera.AddComponent<Camera>();
        CameraFollow follow = camera.AddComponent<CameraFollow>();
        // Each Set returns the component it was given, so the four bound fields can be written in
        // one nested statement.
        Set(Set(Set(Set(follow, "xMin", 0f), "xMax", 24f), "yMin", 0f), "yMax", 3f);
        camera.AddComponent<Parallaxing>().backGrounds = new[] { Make("Far Background", "Untagged", 0, 2, 2).transform, Make("Near Background", "Untagged", 0, 2, 1).transform };
        GameObject rain = Make("Rain", "rain", 11, 3);
        rain.AddComponent<Rain>();
        Collider(rain, 6, 10, true);
        GameObject fence = Make("Fence", "Untagged", 4, 1);
        fence.AddComponent<Fences>();
        fence.AddComponent<Animator>();
        Collider(fence, 0.5f, 2, true);
        GameObject box = Make("Box", "box", 18, 0.5f);
        box.AddComponent<Box>();
        box.AddComponent<Rigidbody2D>();
        Collider(box, 1, 1);
        Collider(box, 2, 1.2f, true);
        Collider(Make("Open Box", "openbox", 28, 0.5f), 1, 1);
    }

    static void End()
    {
        Collider(Make("Floor", "floor", 0, -0.5f), 20, 1);
        MakeCat(0);
        Make("Exit", "Untagged", 0, 0).AddComponent<Exit>();
        GameObject box = Make("Open Box", "Untagged", 4, 0.5f);
        box.AddComponent<OpenBox>();
        Collider(box, 1, 1);
    }

    // The cat with the thermometer's gauge riding above it.
    static void MakeCat(float x)
    {
        GameObject cat = Make("Cat", "Player", x, 0.5f);
        Set(Set(Set(cat.AddComponent<Cat>(), "moveSpeed", 5f), "jumpSpeed", 7f), "jumpCooldown", 1f);
        cat.AddComponent<Rigidbody2D>();
        cat.AddComponent<Animator>();
        Collider(cat, 1, 1);
        GameObject gauge = Make("Thermometer", "Untagged", x, 1.5f);
        // Given its parent after being placed, the gauge keeps its world spot one unit above the
        // cat and then moves with it.
        gauge.transform.parent = cat.transform;
        Set(gauge.AddComponent<Thermometer>(), "temperatureSprites", Enumerable.Range(0, 10).Select(i => new Sprite { name = "Thermometer " + i }).ToArray());
        gauge.AddComponent<SpriteRenderer>();
        Collider(gauge, 0.3f, 0.3f, true);
    }

    static GameObject Make(string name, string tag, float x, float y, float z = 0)
    {
        GameObject o = new GameObject(name) { tag = tag };
        o.transform.position = new Vector3(x, y, z);
        return o;
    }

    static void Collider(GameObject o, float width, float height, bool trigger = false)
    {
        BoxCollider2D c = o.AddComponent<BoxCollider2D>();
        c.size = new Vector2(width, height);
        c.isTrigger = trigger;
    }

    // A serialized value, set as the scene sets it.
    static T Set<T>(T component, string field, object value)
    {
        // Values are passed as floats (5f, not 5) because FieldInfo.SetValue does not widen an int
        // into a float field and throws ArgumentException. A field name that is not found gives
        // null from GetField, and the call then throws.
        typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, value);
        return component;
    }
}
