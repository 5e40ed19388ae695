// Plays the engine's part for the scripts: builds each scene's objects with their inspector
// fields set, runs frames, clicks buttons, and saves PlayerPrefs when it quits, as Unity does.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using MoreMountains.InfiniteRunnerEngine;
using MoreMountains.Tools;

public static class Scenes
{
    /// <summary>
    /// Each frame advances the clock by 0.05 s, so one second of play is 20 frames.
    /// </summary>
    public const float FrameTime = 0.05f;

    public static void RunSeconds(float seconds)
    {
        // The frame count is rounded rather than truncated so float quotients land on whole
        // frames. For example 0.1f / 0.05f gives 2 frames and 3 s gives 60. A time under half a
        // frame runs no frame at all.
        for (int i = 0; i < Math.Round(seconds / FrameTime); i++) Host.RunFrame(FrameTime);
    }

    // Objects are built inactive, so that Awake comes after their fields are set, as in a scene.
    static GameObject Inactive(string name)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// The object is active when the component is added, so a behaviour added this way gets Awake
    /// during AddComponent, before the caller can set any of its fields.
    /// </summary>
    static T Add<T>(string name) where T : Component => new GameObject(name).AddComponent<T>();

    public static Button Button(string name, UnityAction onClick)
    {
        var button = Add<Button>(name);
        button.onClick.AddListener(onClick);
        return button;
    }

    public static Menu Menu()
    {
        var go = Inactive("Menu");
        var menu = go.AddComponent<Menu>();
        go.SetActive(true);
        // This first frame gives the menu its Start and first Update before the caller uses it.
        Host.RunFrame(FrameTime);
        return menu;
    }

    public class Store
    {
        public StoreManager manager;
        public Dictionary<string, Button> buttons;
        /// <summary>
        /// Listeners are called directly, as a real click would call them. The three frames that
        /// follow (0.15 s) let Update and any coroutine waiting up to that long react. A word that
        /// is not a key of buttons throws KeyNotFoundException.
        /// </summary>
        public void Click(string button) { buttons[button].onClick.Invoke(); RunSeconds(3 * FrameTime); }
    }

    public static Store StoreScene()
    {
        var go = Inactive("Store");
        var m = go.AddComponent<StoreManager>();
        m.displayImage = Add<Image>("Skin");
        m.PriceText = Add<Text>("Price");
        m.CurrentGPText = Add<Text>("GamePoints");
        m.lockText = Add<Text>("Lock");
        m.defaultText = Add<Text>("Default");
        // Next and Prev are both fields of the manager and entries of the click table, so a click
        // on either reaches the same Button object the manager holds.
        m.nextImg = Button("Next", m.BtnNext);
        m.prevImg = Button("Prev", m.BtnPrev);
        var buttons = new Dictionary<string, Button> {
            ["next"] = m.nextImg, ["prev"] = m.prevImg, ["buy"] = Button("Buy", m.Buy),
            ["default"] = Button("SetDefault", m.SetDefault), ["back"] = Button("Back", m.ButtonBack) };
        // Activation comes only after every field is set, so the manager's Awake sees the text,
        // image and button references. The frame after it runs its Start.
        go.SetActive(true);
        Host.RunFrame(FrameTime);
        return new Store { manager = m, buttons = buttons };
    }

    /// <summary>
    /// displayImage.sprite must already be set, or reading its name throws.
    /// </summary>
    public static string Describe(StoreManager m) =>
        $"points {m.CurrentGPText.text} | price {m.PriceText.text} | {m.lockText.text} {m.lockText.color} | default '{m.defaultText.text}' | sprite {m.displayImage.sprite.name}";

    public class Game
    {
        public SpriteRenderer player;
        public GameObject inside, behind, rotating, timed;
    }

    // The level spans x from -10 to 10; one obstacle stands inside it, the other 20 units behind.
    public static Game GameScene()
    {
        var level = Inactive("LevelManager");
        level.AddComponent<LevelManager>().RecycleBounds = new Bounds(new Vector3(0, 0, 0), new Vector3(20, 10, 1));
        // Activating the level runs Singleton.Awake, which makes it LevelManager.Instance before
        // any obstacle is built.
        level.SetActive(true);
        var player = Inactive("Player");
        var renderer = player.AddComponent<SpriteRenderer>();
        // The renderer is handed to SkinManager while the player is inactive, so SkinManager's
        // Awake already has it.
        player.AddComponent<SkinManager>().spriteWill = renderer;
        player.SetActive(true);
        // With unit-box bounds, Inside spans x from -0.5 to 0.5, within the level. Behind spans
        // -20.5 to -19.5, so its max.x lies 9.5 left of the level's min.x of -10.
        var game = new Game { player = renderer, inside = Obstacle("Inside", 0), behind = Obstacle("Behind", -20) };
        // These are built active, so their behaviours wake at once and get Start on the next
        // frame.
        game.rotating = Add<AutoRotate>("Rotating").gameObject;
        game.timed = Add<TimedAutoDestroy>("Timed").gameObject;
        return game;
    }

    public static GameObject Obstacle(string name, float x)
    {
        var go = new GameObject(name);
        go.transform.position = new Vector3(x, 0, 0);
        // The renderer gives the obstacle the unit box at its position as bounds.
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<OutOfBoundsRecycle>();
        return go;
    }
}

public static class Program
{
    public static void Main(string[] args)
    {
        // The first argument picks the scene. Without one, or with an unknown word, the usage line
        // is printed.
        switch (args.FirstOrDefault())
        {
            case "menu":
                var menu = Scenes.Menu();
                // Each further argument is a scene index, and int.Parse throws on anything else.
                // The click goes through a new button's onClick, as a UI click would.
                foreach (var scene in args.Skip(1).Select(int.Parse))
                    Scenes.Button("Scene " + scene, () => menu.EnterScene(scene)).onClick.Invoke();
                break;
            case "store":
                var store = Scenes.StoreScene();
                Console.WriteLine("store: " + Scenes.Describe(store.manager));
                foreach (var word in args.Skip(1))
                {
                    store.Click(word);
                    Console.WriteLine(word + ": " + Scenes.Describe(store.manager));
                }
                break;
            case "game":
                var game = Scenes.GameScene();
                // Without a second argument the game runs 3 s, which is 60 frames.
                Scenes.RunSeconds(args.Length > 1 ? float.Parse(args[1]) : 3);
                var q = game.rotating.transform.rotation;
                Console.WriteLine($"obstacle inside active: {game.inside.activeSelf}; obstacle behind active: {game.behind.activeSelf}");
                // The total angle is 2·acos(w) in degrees. For example, w = 0.5 gives 120.
                Console.WriteLine($"rotation {q}, {2 * Math.Acos(q.W) * 180 / Math.PI:F0} degrees in all");
                // The implicit bool of Object turns false once the object is destroyed, so this
                // prints True after destruction.
                Console.WriteLine("timed object gone: " + !game.timed);
                break;
            default:
                Console.WriteLine("usage: menu [N ...] | store [next|prev|buy|default|back ...] | game [seconds]");
                // Returning here skips Save, so a usage run writes no PlayerPrefs file.
                return;
        }
        // Save writes the in-memory prefs to PlayerPrefs.txt, so store purchases and the default
        // skin carry over to the next run.
        PlayerPrefs.Save();
    }
}
