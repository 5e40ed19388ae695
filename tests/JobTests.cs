/*
 * Builds the example scenes and checks the store, skin catalogue, player skin, menu, recycling,
 * rotation and timed destruction through their labels, sprites, PlayerPrefs and console output.
 * The constructor gives each test an empty scene, clock and prefs. Helpers capture console output,
 * read a sprite's index from its name, sample a sprite every tenth of a second, and seed
 * GamePoints before opening the store.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in keeps its state in statics: one test at a time, each on an empty scene and PlayerPrefs.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    public JobTests()
    {
        // xUnit builds a new instance for each test, so this reset runs before every test. It also
        // clears the recorded scene loads.
        Host.ClearScene();
        PlayerPrefs.DeleteAll();
    }

    static string Output(Action action)
    {
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        // The finally restores the console even when the action throws, such as a failed assertion
        // inside it.
        try { action(); } finally { Console.SetOut(console); }
        return output.ToString();
    }

    /// <summary>
    /// A name such as pokerunners_9 gives 9. With four sprites per skin, the index divided by 4 is
    /// the skin.
    /// </summary>
    static int Shown(Sprite sprite) => int.Parse(sprite.name.Replace("pokerunners_", ""));

    static int[] ShownEveryTenthOfASecond(Func<Sprite> sprite, int count) =>
        Enumerable.Range(0, count).Select(_ => { int shown = Shown(sprite()); Scenes.RunSeconds(0.1f); return shown; }).ToArray();

    static Scenes.Store Store(int points)
    {
        // GamePoints is set before the scene is built, so the manager reads it when it starts.
        PlayerPrefs.SetInt("GamePoints", points);
        return Scenes.StoreScene();
    }

    static (string, string, string, string) Labels(StoreManager m) =>
        (m.CurrentGPText.text, m.PriceText.text, m.lockText.text, m.defaultText.text);

    [Fact]
    public void StoreOpensOnTheDefaultSkinAndAnimatesItsFourSprites()
    {
        var m = Store(700).manager;
        Assert.Equal(("700", "0 GP", "Unlocked", "Default"), Labels(m));
        Assert.Equal(Color.green, m.lockText.color);
        Assert.Equal(new[] { 0, 1, 2, 3, 0 }, ShownEveryTenthOfASecond(() => m.displayImage.sprite, 5));
    }

    [Fact]
    public void BrowsingWrapsAtBothEndsAndShowsTheLock()
    {
        var store = Store(0);
        store.Click("prev");
        // Going back from skin 0 wraps to the last skin, 2, whose sprites are 8 to 11.
        Assert.Equal(2, Shown(store.manager.displayImage.sprite) / 4);
        Assert.Equal(("Locked", ""), (store.manager.lockText.text, store.manager.defaultText.text));
        Assert.Equal(Color.red, store.manager.lockText.color);
        store.Click("next");
        Assert.Equal(0, Shown(store.manager.displayImage.sprite) / 4);
        Assert.Equal("Default", store.manager.defaultText.text);
    }

    [Fact]
    public void BuyingChargesOnlyWithEnoughPointsForASkinNotOwned()
    {
        var poor = Store(100);
        poor.Click("next");
        var locked = Labels(poor.manager);
        Assert.Contains("NO tienes pasta pringao", Output(() => poor.Click("buy")));
        // A refused purchase leaves every label as it was.
        Assert.Equal(locked, Labels(poor.manager));

        Host.ClearScene();
        // PlayerPrefs survive ClearScene, so GamePoints is set again here.
        var rich = Store(30000);
        Assert.Contains("Ya tens la skin payaso", Output(() => rich.Click("buy")));
        Assert.Equal("30000", rich.manager.CurrentGPText.text);
        rich.Click("next");
        int price = int.Parse(rich.manager.PriceText.text.Replace(" GP", ""));
        Assert.InRange(price, 15000, 29999);
        rich.Click("buy");
        // After the purchase, points drop by exactly the price and the shown price becomes 0 GP.
        Assert.Equal(((30000 - price).ToString(), "0 GP", "Unlocked", ""), Labels(rich.manager));
        Assert.Equal(30000 - price, PlayerPrefs.GetInt("GamePoints"));
    }

    [Fact]
    public void OnlyAnUnlockedSkinBecomesTheDefault()
    {
        var store = Store(30000);
        store.Click("next");
        Assert.Contains("Skin bloquejà. Crompala sunbnormal", Output(() => store.Click("default")));
        Assert.Equal("", store.manager.defaultText.text);
        store.Click("buy");
        store.Click("default");
        Assert.Equal("Default", store.manager.defaultText.text);
    }

    [Fact]
    public void LeavingSavesTheStoreAndShowsTheInterstitial()
    {
        var store = Store(30000);
        store.Click("next");
        store.Click("buy");
        store.Click("default");
        var lines = Output(() => store.Click("back")).Split('\n').Where(line => line.Contains("interstitial"));
        // Only interstitial lines are kept, and their last words must come in this order.
        Assert.Equal(new[] { "closed", "destroyed", "loaded" }, lines.Select(line => line.Trim().Split(' ').Last()));
        Assert.Contains("SkinDefault=1", File.ReadAllLines("PlayerPrefs.txt"));

        Host.ClearScene();
        // No points are seeded here, so the store reads what the previous store left in
        // PlayerPrefs.
        var again = Scenes.StoreScene();
        Assert.Equal(1, Shown(again.manager.displayImage.sprite) / 4);
        Assert.Equal((PlayerPrefs.GetInt("GamePoints").ToString(), "0 GP", "Unlocked", "Default"), Labels(again.manager));
    }

    [Fact]
    public void CatalogueIsMadeOnTheFirstRunAndKeptAfter()
    {
        var first = new AndroidSkins();
        first.load();
        var skins = Enumerable.Range(0, first.getSkinLength()).Select(first.getAndroidSkin).ToList();
        Assert.Equal(3, skins.Count);
        Assert.Equal(Enumerable.Range(0, 12), skins.SelectMany(s => s.images).Select(Shown));
        Assert.Equal((0, false), (skins[0].price, skins[0].locked));
        Assert.All(skins.Skip(1), s => Assert.True(s.locked && s.price >= 15000 && s.price < 30000));

        var later = new AndroidSkins();
        // The second load must read back the prices and locks the first one stored.
        later.load();
        Assert.Equal(skins.Select(s => (s.price, s.locked)), Enumerable.Range(0, 3).Select(later.getAndroidSkin).Select(s => (s.price, s.locked)));
    }

    [Fact]
    public void PlayerRunsInTheDefaultSkinAndLogsEachSprite()
    {
        PlayerPrefs.SetInt("SkinDefault", 2);
        string log = Output(() =>
        {
            var player = Scenes.GameScene().player;
            // Default skin 2 shows sprites 8 to 11 and then wraps to 8.
            Assert.Equal(new[] { 8, 9, 10, 11, 8 }, ShownEveryTenthOfASecond(() => player.sprite, 5));
        });
        Assert.Contains("pokerunners_11", log);
    }

    [Fact]
    public void MenuOpensTheIntroOnTheFirstLaunchOnly()
    {
        Assert.Contains("[ads] banner", Output(() => Scenes.Menu()));
        Assert.Equal(new[] { 1 }, SceneManager.loaded);

        Host.ClearScene();
        // The prefs left by the first launch keep the intro from loading, so only scene 3 is
        // recorded.
        Scenes.Menu().EnterScene(3);
        Assert.Equal(new[] { 3 }, SceneManager.loaded);
    }

    [Fact]
    public void ObstaclesBehindTheLevelByMoreThanTheDistanceAreRecycled()
    {
        var game = Scenes.GameScene();
        // Edge spans x from -15.5 to -14.5, only 4.5 left of the level, and must stay active.
        var withinDistance = Scenes.Obstacle("Edge", -15);
        Scenes.RunSeconds(0.1f);
        Assert.Equal((true, false, true), (game.inside.activeSelf, game.behind.activeSelf, withinDistance.activeSelf));
    }

    [Fact]
    public void AutoRotateTurnsByItsSpeedPerSecond()
    {
        var game = Scenes.GameScene();
        Scenes.RunSeconds(1);
        var turn = game.rotating.transform.rotation;
        Assert.Equal((0f, 0f), (turn.Y, turn.Z));
        // The angle about x is 2·atan2(X, W) in degrees, expected to be 100 after one second, to
        // three decimals.
        Assert.Equal(100, 2 * Math.Atan2(turn.X, turn.W) * 180 / Math.PI, 3);
    }

    [Fact]
    public void TimedAutoDestroyDestroysItsObjectAfterTheDelay()
    {
        var game = Scenes.GameScene();
        // After 40 frames the object still exists, and one more frame destroys it.
        Scenes.RunSeconds(2);
        Assert.True(game.timed);
        Scenes.RunSeconds(Scenes.FrameTime);
        Assert.False(game.timed);
    }
}
