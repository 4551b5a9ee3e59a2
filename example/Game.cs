// Plays Unity's part: builds the game's scenes in code, runs the frames, turns typed lines into input and prints what the game shows.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Game
{
    public static void Main()
    {
        // Invariant culture keeps parsed numbers and printed decimals independent of the machine's
        // locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Load("Main");
        for (string line; (line = Console.ReadLine()) != null;)
        {
            bool known;
            try
            {
                known = Line(line);
            }
            catch (FormatException)
            {
                known = false;
            }
            Console.Write((known ? "" : "unknown: " + line + "\n") + Show());
        }
    }

    public static void Load(string scene)
    {
        // LoadLevel only records a pending name; the frame applies it.
        Application.LoadLevel(scene);
        Frame();
    }

    public static void Frame()
    {
        // Engine.Frame returns true after applying a load that emptied the scene, so the new scene
        // is built and another frame runs to start its scripts.
        while (Engine.Frame(0.02f))
        {
            Build(Application.loadedLevelName);
        }
    }

    public static void Touch(GameObject a, GameObject b)
    {
        // Each side gets a Collision2D naming the other.
        a.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = b });
        b.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = a });
    }

    public static bool Line(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Find returns null for missing or inactive names, so touch or trigger with such a name
        // falls to default.
        var a = words.Length == 3 ? GameObject.Find(words[1]) : null;
        var b = words.Length == 3 ? GameObject.Find(words[2]) : null;
        var frames = 1f;
        switch (words.FirstOrDefault())
        {
            // Every middle word must be a direction: "key up left 5" holds both for 5 frames.
            case "key" when words.Length > 2 && words[1..^1].All(new[] { "up", "down", "left", "right" }.Contains):
                frames = int.Parse(words[^1]);
                Input.keys.UnionWith(words[1..^1]);
                break;
            case "wait" when words.Length == 2:
                // Rounded to whole 0.02-second frames, ties to even: "wait 0.24" gives 12, and
                // "wait 0.01" gives 0 and runs no frame.
                frames = MathF.Round(float.Parse(words[1]) / 0.02f);
                break;
            case "click" when words.Length == 3:
                Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);
                // Engine.Frame clears buttonsDown and keysUp after each frame, so a click or esc
                // lasts one frame.
                Input.buttonsDown.Add(0);
                break;
            case "esc" when words.Length == 1:
                Input.keysUp.Add(KeyCode.Escape);
                break;
            case "touch" when a != null && b != null:
                Touch(a, b);
                break;
            case "trigger" when a != null && b != null:
                a.SendMessage("OnTriggerEnter2D", b.GetComponent<Collider2D>());
                break;
            // Only public ButtonManager methods pass; the optional third word is their argument.
            case "button" when words.Length is 2 or 3 && typeof(ButtonManager).GetMethod(words[1]) != null:
                GameObject.Find("Canvas").SendMessage(words[1], words.Length == 3 ? words[2] : null);
                break;
            default:
                return false;
        }
        for (; frames > 0; frames--)
        {
            Frame();
        }
        // Keys are held only for this command's frames.
        Input.keys.Clear();
        return true;
    }

    public static string Show()
    {
        var shown = $"{Application.loadedLevelName} t={Time.time:0.##} timeScale={Time.timeScale} sound paused={AudioListener.pause} pause menu={GameObject.Find("PauseMenu") != null}\n";
        // The HUD line appears only when an active Hunter exists.
        if (GameObject.Find("Hunter") != null)
        {
            shown += $"setas {Text("Setas")} vida {Text("Vida")} pontos {Text("Pontos")}; music normal {Sound("MusicaNormal").volume} predador {Sound("MusicaPredador").volume}; played:"
                + string.Concat(GameObject.all.Where(o => o.GetComponent<AudioSource>()?.isPlaying == true).Select(o => " " + o.name)) + "\n";
        }
        // Leaves out HUD texts and sound holders but keeps Hunter despite its AudioSource; objects
        // with no Rigidbody2D print an empty velocity.
        foreach (var o in GameObject.all.Where(o => o.activeSelf && (o.name == "Hunter" || o.GetComponent<Text>() == null && o.GetComponent<AudioSource>() == null)))
        {
            shown += $"  {o.name} at {(Vector2)o.transform.position} v {o.GetComponent<Rigidbody2D>()?.velocity}\n";
        }
        return shown;
    }

    static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;

    static AudioSource Sound(string name) => GameObject.Find(name).GetComponent<AudioSource>();

    static GameObject Add(string name, string tag = "Untagged", float x = 0, float y = 0)
    {
        var o = new GameObject(name) { tag = tag };
        o.transform.position = new Vector3(x, y, 0);
        return o;
    }

    static void Build(string scene)
    {
        // Every scene gets an inactive PauseMenu, hidden from Find, linked to the Canvas's
        // ButtonManager.
        var pauseMenu = Add("PauseMenu");
        pauseMenu.SetActive(false);
        Add("Canvas").AddComponent<ButtonManager>().pauseMenu = pauseMenu;
        if (scene != "Main")
        {
            // Other scenes hold only this waiter and the menus.
            Add("Espera").AddComponent<WaitAndChangeScene>();
            return;
        }
        Add("Main Camera", "MainCamera").AddComponent<Camera>();
        var hunter = Add("Hunter");
        hunter.AddComponent<Rigidbody2D>();
        hunter.AddComponent<AudioSource>();
        hunter.AddComponent<Animator>();
        var movement = hunter.AddComponent<CharacterMovement>();
        // It is set at (2, 0) before parenting, so it keeps that offset from the hunter.
        Add("BowSpawnPoint", x: 2).transform.parent = hunter.transform;
        (movement.arrowAmmoGameObject = Add("Setas")).AddComponent<Text>().text = "10";
        (movement.hpGameObject = Add("Vida")).AddComponent<Text>().text = "3";
        (movement.scoreGameObject = Add("Pontos")).AddComponent<Text>().text = "0";
        foreach (var name in "SemSetas PresaMorre PredadorMorre SagradoMorre MusicaNormal MusicaPredador".Split())
        {
            Add(name).AddComponent<AudioSource>();
        }
        Sound("MusicaNormal").volume = 0.5f;
        Sound("MusicaPredador").volume = 0;
        (movement.arrow = Add("Seta", "Seta")).SetActive(false);
        movement.arrow.AddComponent<Rigidbody2D>();
        movement.arrow.AddComponent<ArrowScript>();
        (movement.bow = Add("Arco")).SetActive(false);
        movement.bow.AddComponent<BowScript>();
        foreach (var (name, tag, x, y) in new[] { ("Presa1", "Presa", 12, 6), ("Presa2", "Presa", -12, 6), ("Presa3", "Presa", 12, -6),
            ("Presa4", "Presa", -12, -6), ("Presa5", "Presa", 0, 12), ("Predador", "Predador", 30, 20), ("Sagrado", "Sacred", 0, -12) })
        {
            var animal = Add(name, tag, x, y);
            animal.AddComponent<Rigidbody2D>();
            animal.AddComponent<Animator>();
            animal.AddComponent<BoxCollider2D>();
            animal.AddComponent<AnimalMovement>();
        }
        Add("Aljava", "ArrowAmmo", 5, -3).AddComponent<BoxCollider2D>();
        Add("Limite", "MapLimit", 0, 40).AddComponent<BoxCollider2D>();
        Add("Pedra", "Obstacle", -20, 0).AddComponent<BoxCollider2D>();
    }
}
