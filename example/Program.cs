// The start: does the engine's part for the game. It builds the scene and the prefabs (placeholder
// art: named clips and textures, no pictures), plays frames, and reads the player's input as typed
// commands, one a line, printing the screen after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using NinjaTap;
using UnityEngine;
using UnityEngine.UI;

public static class Game
{
    /// <summary>
    /// Start has to come first, because it resets the engine and builds the scene that every
    /// command then acts on. Input ends at the end of the stream, when ReadLine gives null.
    /// </summary>
    public static void Main()
    {
        Start("playerprefs.txt");
        string line;
        while ((line = Console.ReadLine()) != null) {
            Do(line);
        }
    }

    /// <summary>A new scene, its prefabs and the first frame, with PlayerPrefs kept in that file.</summary>
    public static void Start(string prefsFile)
    {
        // Reset goes first. It empties the live objects, the prefabs held by Resources and the
        // coroutines, and puts time back to zero, so a second Start does not see the first one's
        // objects.
        Engine.Reset();
        PlayerPrefs.Open(prefsFile);
        Camera camera = new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        camera.backgroundColor = new Color(0.2f, 0.4f, 0.6f, 1);
        camera.cullingMask = 1;
        new GameObject("score").AddComponent<GUIText>();
        new GameObject("highScore").AddComponent<GUIText>();
        new GameObject("menuControler") { tag = "menuControler" }.AddComponent<S_menuControler>();
        var background = new GameObject("background");
        // The BoxCollider is what lets "click background" reach S_backColider: Engine.Frame sends
        // OnMouseDown and OnMouseUp only to objects with an enabled Collider2D or BoxCollider.
        background.AddComponent<S_backColider>();
        background.AddComponent<AudioSource>().clip = Clip("background");
        background.AddComponent<BoxCollider>();

        var level = new GameObject("level") { tag = "level" };
        LevelArcade arcade = level.AddComponent<LevelArcade>();
        // Impact hands back prefabs already taken out of the scene. They are not children of the
        // level, so a copy of the level still points at these same prefabs.
        arcade.impactLoc = new[] { Impact(1), Impact(2), Impact(3) };
        arcade.endSound = Clip("end");
        arcade.rythmSound = new[] { Clip("rythm_0"), Clip("rythm_1"), Clip("rythm_2"), Clip("rythm_3") };
        arcade.baseCooldown = 2;
        arcade.maxSpawnCoolDown = 1.2f;
        arcade.lvlMax = 4;
        level.AddComponent<S_customCursor>().cursorTexture = new Texture2D { name = "cursor_default" };
        level.AddComponent<AudioSource>();
        // From here the level is no longer live: Find cannot reach it and no frame calls its
        // scripts. It is held only through the level field of the menu buttons that Child builds.
        Engine.Prefab(level);

        var soldier = new GameObject("soldier_NORMAL");
        S_footman footman = soldier.AddComponent<S_footman>();
        footman.spawnLocation = new[] { new Vector3(-3, 2, 0), new Vector3(0, 2, 0), new Vector3(3, 2, 0) };
        footman.deadSound = new[] { Clip("death"), Clip("miss") };
        footman.jumpSound = Clip("jump");
        footman.hitSound = Clip("hit");
        // Only these trigger names change the Animator's state here; any other name leaves the
        // state as it was.
        soldier.AddComponent<Animator>().states = new Dictionary<string, string> {
            { "jumpStart", "jump" }, { "jumpEnd", "stop_1" }, { "attack", "attack" }, { "dead", "dead" } };
        soldier.AddComponent<SpriteRenderer>();
        soldier.AddComponent<AudioSource>();
        soldier.AddComponent<Collider2D>();
        // Keep registers the prefab under "Prefabs/soldier_NORMAL" for Resources.Load, and a copy
        // made by Engine.Instantiate is named "soldier_NORMAL(Clone)".
        Keep(soldier);

        var start = new GameObject("gui_menu_start");
        start.AddComponent<S_menuStartScreen>().soundIntro = Clip("intro");
        start.AddComponent<AudioSource>();
        // Passing the level gives the start button an S_buttonMenu that refers to the level
        // prefab, and the BoxCollider lets a click reach it.
        Child(start, "start", level).AddComponent<BoxCollider>();
        Keep(start);

        var end = new GameObject("gui_menu_end");
        S_menuGameOver over = end.AddComponent<S_menuGameOver>();
        end.AddComponent<AudioSource>();
        end.AddComponent<SpriteRenderer>();
        // GUIscore and GUIkill are children, so when the menu is copied, Engine.Instantiate points
        // these fields at the copy's own Text components instead of the prefab's.
        over.GUIscore = Child(end, "GUIscore", null).AddComponent<Text>();
        over.GUIkill = Child(end, "GUIkill", null).AddComponent<Text>();
        Child(end, "replay", level).AddComponent<BoxCollider>();
        // Each toggle carries its own name as its tag. Only notips can be changed at first, so
        // Print shows noads as locked.
        foreach (string setting in new[] { "notips", "noads" }) {
            GameObject toggle = Child(end, setting, level);
            toggle.tag = setting;
            toggle.AddComponent<Toggle>().interactable = setting == "notips";
        }
        Keep(end);

        // The three kunai differ only in their button script and their cursor texture.
        Kunai<S_NinjaButton1>("gui_kunai_jaune", "yellow");
        Kunai<S_NinjaButton2>("gui_kunai_rouge", "red");
        Kunai<S_NinjaButton3>("gui_kunai_vert", "green");
        Keep(Label("gui_speedUp", "Speed up !"));
        Keep(Label("gui_newSoldier", "New soldier !"));
        GameObject miss = Label("gui_miss", "MISS");
        miss.AddComponent<S_miss>();
        miss.transform.position = new Vector3(0, 1, 0);
        Keep(miss);
        // tip[0] is the tip's first character, so the labels are named gui_tips1 and gui_tips2.
        foreach (string tip in new[] { "1: a new kunai, keys 1 2 3 choose the colour", "2: hit a soldier with the colour of its life points" }) {
            GameObject tips = Label("gui_tips" + tip[0], "Tip " + tip);
            tips.AddComponent<TipsClic>();
            Keep(tips);
        }
        // This first frame runs Start on those live scripts that are MonoBehaviours, before the
        // scene is printed; everything passed to Keep or Engine.Prefab is left out.
        Engine.Frame();
        Print();
    }

    static AudioClip Clip(string name) { return new AudioClip { name = name }; }

    static void Keep(GameObject prefab) { Resources.Add("Prefabs/" + prefab.name, Engine.Prefab(prefab)); }

    static GameObject Impact(int n)
    {
        var impact = new GameObject("impact_" + n) { tag = "impact" };
        impact.AddComponent<SpriteRenderer>().color = Color.red;
        return Engine.Prefab(impact);
    }

    /// <summary>A child of the menu; with a level, a menu button that starts it.</summary>
    static GameObject Child(GameObject menu, string name, GameObject level)
    {
        var button = new GameObject(name);
        button.transform.parent = menu.transform;
        if (level != null) {
            button.AddComponent<S_buttonMenu>().level = level;
        }
        return button;
    }

    static GameObject Label(string name, string text)
    {
        var label = new GameObject(name);
        label.AddComponent<GUIText>().text = text;
        return label;
    }

    static void Kunai<T>(string name, string colour) where T : AbstractNinjaButton, new()
    {
        var button = new GameObject(name);
        T kunai = button.AddComponent<T>();
        kunai.cursor = new Texture2D { name = "cursor_" + colour };
        kunai.wSound = Clip("kunai");
        button.AddComponent<ParticleSystem>();
        button.AddComponent<BoxCollider>();
        Keep(button);
    }

    /// <summary>Runs one command: wait S, click NAME, key CODE or send NAME METHOD [true|false].</summary>
    public static void Do(string line)
    {
        // The command is the first word plus the word count: "send notips SetTips true" gives
        // "send/4". A wrong number of words therefore falls through to unknown command, and a
        // blank line gives "", which does the same.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string command = w.Length == 0 ? "" : w[0] + "/" + w.Length;
        // The invariant culture reads "0.4" the same way in every locale, and 0.4 s makes
        // Math.Round(0.4 / 0.02) = 20 frames. A negative time plays no frames, and a word that is
        // not a number is reported as unknown.
        if (command == "wait/2" && double.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out double seconds)) {
            for (int i = 0; i < Math.Round(seconds / Engine.FrameTime); i++) {
                Engine.Frame();
            }
        } else if (command == "click/2") {
            if (!Engine.Click(w[1])) {
                Console.WriteLine("no object named " + w[1]);
            }
        } else if (command == "key/2" && Enum.TryParse(w[1], out KeyCode key) && Enum.IsDefined(key)) {
            Engine.Press(key);
        } else if (command == "send/3" || command == "send/4") {
            GameObject target = GameObject.Find(w[1]);
            // An argument is true only when it is exactly "true"; any other word, "True" included,
            // is false. A send/3 passes no arguments.
            object[] args = w.Skip(3).Select(a => (object)(a == "true")).ToArray();
            if (target == null) {
                Console.WriteLine("no object named " + w[1]);
            } else if (!target.GetComponents<MonoBehaviour>().Select(b => Engine.Send(b, w[2], args)).ToList().Contains(true)) {
                Console.WriteLine(w[1] + " has no method " + w[2]);
            } else {
                // A toggle takes the value it hands on.
                target.GetComponents<Toggle>().ToList().ForEach(t => t.isOn = args.Contains(true));
                // Only a send that reached a method plays a frame. A failed send, like a click on
                // a missing name, leaves time where it was.
                Engine.Frame();
            }
        } else {
            Console.WriteLine("unknown command: " + line);
        }
        // Every command, even an unknown one, ends with the screen printed.
        Print();
    }

    /// <summary>Prints each live object under its parent, then the time, time scale and cursor.</summary>
    static void Print()
    {
        // roots holds only live objects that have no parent, in creation order. Prefabs therefore
        // never appear, and children are printed under their parent.
        foreach (GameObject root in Engine.roots) {
            Print(root, "");
        }
        // The time shown counts frames at 0.02 s each and ignores timeScale, so 50 frames print
        // 1.00 s even when time ran slower or stood still.
        Console.WriteLine("time {0:0.00} s, timeScale {1}, cursor {2}", Engine.frame * Engine.FrameTime, Time.timeScale,
            Cursor.current == null ? "system" : Cursor.current.name);
    }

    static void Print(GameObject obj, string indent)
    {
        var shown = new List<string> { indent + obj.name };
        shown.AddRange(obj.GetComponents<GUIText>().Where(t => t.enabled).Select(t => "\"" + t.text + "\""));
        shown.AddRange(obj.GetComponents<Text>().Where(t => t.enabled).Select(t => "\"" + t.text + "\""));
        // A SpriteRenderer shows its colour through Color.ToString, which gives a name such as red
        // when one matches.
        shown.AddRange(obj.GetComponents<SpriteRenderer>().Where(s => s.enabled).Select(s => s.color.ToString()));
        // Toggles are listed whether or not they are enabled, unlike the texts and sprites above.
        shown.AddRange(obj.GetComponents<Toggle>().Select(t => (t.isOn ? "on" : "off") + (t.interactable ? "" : " locked")));
        Console.WriteLine(string.Join(" ", shown));
        // Each level down adds two spaces, as in "gui_menu_end(Clone)" followed by "  GUIscore".
        foreach (Transform child in obj.transform) {
            Print(child.gameObject, indent + "  ");
        }
    }
}
