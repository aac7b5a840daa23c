/*
 * Plays the game through the example's scene builders: each test loads a scene, holds keys across
 * frames of Scenes.FrameTime, places prefab copies with Object.Instantiate, and then reads
 * positions, layers, UI fields and PlayerPrefs. Most tests begin with Load or LoadQuietGame, so
 * each starts from a freshly built scene whose level time starts again at zero. SceneManager,
 * Input, PlayerPrefs, NetworkServer and Application all keep static state that one test leaves for
 * the next. For that reason the assembly turns test parallelization off, and the tests that depend
 * on a saved score clear PlayerPrefs first.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The game's features, played through the example's scenes: keys held, frames run, state read.</summary>
public class GameTests
{
    static readonly Vector3 Origin = new Vector3(0, 0);

    /// <summary>Lets go of every key on the last scene, then loads this one.</summary>
    static void Load(string scene)
    {
        // A frame with no keys makes Input.Hold record nothing held, so the next test's first
        // press registers as GetKeyDown. The scenes are registered again before loading.
        SceneManager.Frame(0);
        Scenes.Register();
        SceneManager.LoadScene(scene);
    }

    /// <summary>MainGame with its spawners switched off, so that only the test's enemies fly.</summary>
    static void LoadQuietGame()
    {
        Load("MainGame");
        // The spawners are made inactive before the first frame, so their Start does not run and
        // Frame's Active checks skip their messages and coroutines.
        Spawners(false);
        // One frame, so every active behaviour in the scene has had Start before the test acts.
        Run(1);
    }

    /// <summary>
    /// Matches by name, so this switches both spawners.
    /// </summary>
    static void Spawners(bool on) => SceneManager.sceneObjects.Where(o => o.name == "Spawner").ToList().ForEach(o => o.SetActive(on));

    static void Run(int frames, params KeyCode[] keys)
    {
        for (int i = 0; i < frames; i++)
        {
            SceneManager.Frame(Scenes.FrameTime, keys);
        }
    }

    static GameObject Find(string name) => GameObject.Find(name);
    static List<GameObject> Tagged(string tag) => SceneManager.sceneObjects.Where(o => o.CompareTag(tag)).ToList();
    static List<GameObject> Enemies() => Tagged("Bat").Concat(Tagged("Moth")).ToList();
    static bool InScene(GameObject obj) => SceneManager.sceneObjects.Contains(obj);

    /// <summary>A copy of the spawners' prefab: 0 a bat, 1 a moth.</summary>
    static GameObject Spawn(int prefab, Vector3 at) =>
        Object.Instantiate(SceneManager.sceneObjects.First(o => o.name == "Spawner").GetComponent<SpawnEnemyScript>()._prefab[prefab], at, Quaternion.identity);

    static GameObject SpawnShot(bool sonar, Vector3 at)
    {
        var player = Find("Player");
        return Object.Instantiate(sonar ? player.GetComponent<PlayerSonar>()._sonar : player.GetComponent<BatBehaviour1>().wavePrefab, at, Quaternion.identity);
    }

    static void HitBatWithWave(Vector3 at)
    {
        // The bat and wave are placed at the same point, so they overlap at once and this one
        // frame delivers their contact messages.
        Spawn(0, at);
        SpawnShot(false, at);
        Run(1);
    }

    [Fact]
    public void MenuButtonsSetPanelTriggersLoadTheGameAndQuit()
    {
        Load("MenuScene");
        Run(1);
        var menu = Find("Menu").GetComponent<MenuController>();
        var credits = Find("Credits").GetComponent<Animator>();
        var score = Find("Score").GetComponent<Animator>();
        // The buttons are called directly, as the host's Press does, and each trigger is read back
        // from the stub Animator's lastTrigger.
        menu.CreditsOn();
        Assert.Equal("Active", credits.lastTrigger);
        menu.CreditsOff();
        Assert.Equal("Idle", credits.lastTrigger);
        menu.ScoreOn();
        Assert.Equal("Active", score.lastTrigger);
        menu.ScoreOff();
        Assert.Equal("Idle", score.lastTrigger);
        // Nothing resets Application.quitRequested, and the test keeps going. LoadGame is called
        // outside a frame, so MainGame is built at once.
        menu.ExitGame();
        Assert.True(Application.quitRequested);
        menu.LoadGame();
        Assert.Equal("MainGame", SceneManager.activeScene);
        Assert.NotNull(Find("Player"));
    }

    [Fact]
    public void MenuShowsTheBestTimeOrOneWhenNoneWasSaved()
    {
        PlayerPrefs.DeleteAll();
        Load("MenuScene");
        Run(1);
        // With no saved Score, GetFloat returns 0, yet the label is expected to read 1.
        Assert.Equal("1", Find("Score").GetComponent<Text>().text);
        PlayerPrefs.SetFloat("Score", 12.3f);
        Load("MenuScene");
        Run(1);
        Assert.Equal("12.3", Find("Score").GetComponent<Text>().text);
    }

    [Fact]
    public void PlayerMovesWithWasdAndArrows()
    {
        LoadQuietGame();
        var player = Find("Player").transform;
        // At a speed of 5 and 0.02 s per frame, 10 frames move 5 × 0.02 × 10 = 1 unit on each held
        // axis. So W with RightArrow goes from (0, 0) to (1, 1), and each later pair is checked
        // the same way.
        Run(10, KeyCode.W, KeyCode.RightArrow);
        AssertAt(player, 1, 1);
        Run(10, KeyCode.S, KeyCode.D);
        AssertAt(player, 2, 0);
        Run(10, KeyCode.UpArrow, KeyCode.A);
        AssertAt(player, 1, 1);
        Run(10, KeyCode.DownArrow, KeyCode.LeftArrow);
        AssertAt(player, 0, 0);
    }

    static void AssertAt(Transform transform, float x, float y)
    {
        // Compared to 3 decimal places, because repeated float steps do not add up exactly.
        Assert.Equal(x, transform.position.x, 3);
        Assert.Equal(y, transform.position.y, 3);
    }

    [Fact]
    public void SpaceAfterTheCooldownFiresASonarThatGrowsUntilItsLimit()
    {
        LoadQuietGame();
        // Level time is 0.04 s here, inside the 1 s cooldown. After 50 more frames it is past 1 s,
        // so the next press fires.
        Run(1, KeyCode.Space);
        Assert.Empty(Tagged("Sonar"));
        Run(50);
        Run(1, KeyCode.Space);
        var sonar = Assert.Single(Tagged("Sonar"));
        Run(1);
        float size = sonar.transform.localScale.x;
        // Still in the scene 51 frames after firing, but gone within the next 20.
        Run(50);
        Assert.True(sonar.transform.localScale.x > size + 1);
        Assert.True(InScene(sonar));
        Run(20);
        Assert.False(InScene(sonar));
    }

    [Fact]
    public void SonarFiresNothingWithinItsCooldown()
    {
        LoadQuietGame();
        Run(50);
        Run(1, KeyCode.Space);
        Run(1);
        // The second press comes two frames after the first, well inside the cooldown.
        Run(1, KeyCode.Space);
        Assert.Single(Tagged("Sonar"));
    }

    [Fact]
    public void SpawnersSendEnemiesOnAnInterval()
    {
        Load("MainGame");
        var seen = new HashSet<GameObject>();
        // Collects every distinct enemy seen over 100 frames (2 s), because an enemy may leave the
        // scene between checks.
        for (int i = 0; i < 100; i++)
        {
            Run(1);
            seen.UnionWith(Enemies());
        }
        Assert.InRange(seen.Count, 2, 20);
    }

    [Fact]
    public void EnemyFliesAtThePlayerExpiresMeetsWallsAndShowsInSonar()
    {
        LoadQuietGame();
        var bat = Spawn(0, new Vector3(4, 3));
        Run(10);
        var at = bat.transform.position;
        // The bat starts at (4, 3) and the player is at the origin. Flying straight at the player
        // keeps y/x at 3/4 = 0.75 while both values shrink.
        Assert.True(at.x < 4 && at.y < 3);
        Assert.Equal(0.75f, at.y / at.x, 2);

        // A 0.1 s life expires within the 6 frames (0.12 s) that follow. Expiry shows as layer 6
        // and a red sprite, and the bat is removed within 10 more frames.
        bat.GetComponent<EnemyMovement>()._rangeMode = 0;
        bat.GetComponent<EnemyMovement>().lifeLimit = 0.1f;
        Run(6);
        Assert.Equal(6, bat.layer);
        Assert.Equal(Color.red, bat.GetComponent<SpriteRenderer>().color);
        Run(10);
        Assert.False(InScene(bat));

        // At x = 9.5 the bat's 1-wide box overlaps the right wall's box (centred at 10, 1 wide):
        // |9.5 − 10| × 2 = 1 < 1 + 1. One frame of that contact removes the bat.
        var walled = Spawn(0, new Vector3(9.5f, 0));
        Run(1);
        Assert.False(InScene(walled));

        var seen = Spawn(1, new Vector3(-4, -4));
        // A sonar copy placed on the moth puts it on layer 6. Moved to (−8, 4), out of the ring,
        // the moth is back on layer 7 after the next frame.
        SpawnShot(true, new Vector3(-4, -4));
        Run(1);
        Assert.Equal(6, seen.layer);
        seen.transform.position = new Vector3(-8, 4);
        Run(1);
        Assert.Equal(7, seen.layer);
    }

    [Fact]
    public void BatsHurtMothsHealAndZeroLifeEndsTheGame()
    {
        LoadQuietGame();
        var health = PlayerHealthManager.Instance;
        health.currentLife = 50;
        // A bat at the origin overlaps the player at once and takes 1 to 4 life; a moth then gives
        // back 1 or 2.
        Spawn(0, Origin);
        Run(1);
        Assert.InRange(health.currentLife, 46, 49);
        int hurt = health.currentLife;
        Spawn(1, Origin);
        Run(1);
        Assert.InRange(health.currentLife, hurt + 1, hurt + 2);

        // Zero life ends the game on the next frame. With the spawners back on, 200 frames (4 s)
        // still bring no enemy into the scene.
        health.currentLife = 0;
        Run(1);
        Assert.False(health.IsAlive);
        Assert.Equal("Active", Find("GameOver").GetComponent<Animator>().lastTrigger);
        Assert.StartsWith("Final Score: ", Find("GameOver").GetComponent<Text>().text);
        Spawners(true);
        Run(200);
        Assert.Empty(Enemies());
    }

    [Fact]
    public void MothDoesNotHealAPlayerAtZeroLife()
    {
        LoadQuietGame();
        PlayerHealthManager.Instance.currentLife = 0;
        Spawn(1, Origin);
        Run(1);
        Assert.Equal(0, PlayerHealthManager.Instance.currentLife);
    }

    [Fact]
    public void TimerCountsWhileThePlayerLivesAndDeathSavesTheBestTime()
    {
        PlayerPrefs.DeleteAll();
        LoadQuietGame();
        // LoadQuietGame already ran one frame, so 49 more make 50 frames, exactly 1 s at 0.02 s
        // each.
        Run(49);
        Assert.Equal(1f, Manager.Instance.ScreenTimer, 3);
        Assert.Equal("1", Find("Timer").GetComponent<Text>().text);
        PlayerHealthManager.Instance.currentLife = 0;
        Run(1);
        float final = Manager.Instance.ScreenTimer;
        // After death the timer stays fixed, and the value it stopped at is the best time saved
        // under Score.
        Run(20);
        Assert.Equal(final, Manager.Instance.ScreenTimer);
        Assert.Equal(final, PlayerPrefs.GetFloat("Score"));
    }

    [Fact]
    public void BestTimeIsOnlyReplacedByALongerOne()
    {
        // The saved 100 is far longer than the few hundredths of a second lived here, so the
        // stored best stays 100.
        PlayerPrefs.SetFloat("Score", 100);
        LoadQuietGame();
        PlayerHealthManager.Instance.currentLife = 0;
        Run(2);
        Assert.Equal(100f, PlayerPrefs.GetFloat("Score"));
    }

    [Fact]
    public void WaveHitsFillTheSpecialAndASonarThenClearsBats()
    {
        LoadQuietGame();
        var manager = Manager.Instance;
        // The pairs sit at x = −5, −2 and 1 on y = −4. Neighbouring waves are 3 apart with 3-wide
        // boxes, 3 × 2 = 6 is not less than 3 + 3, and the player at the origin is out of reach
        // too.
        for (int i = 0; i < manager.specialLimit; i++)
        {
            HitBatWithWave(new Vector3(-5 + 3 * i, -4));
        }
        Assert.True(manager.SpecialActive);
        Assert.Equal("Active", Find("Special").GetComponent<Animator>().lastTrigger);
        Assert.True(Find("Special").GetComponent<Image>().fillAmount > 0);

        var bat = Spawn(0, new Vector3(4, 4));
        // With the special full, a sonar meeting a bat spends it: specialCont returns to 0, and
        // the bat is gone within 15 frames.
        SpawnShot(true, new Vector3(4, 4));
        Run(1);
        Assert.Equal(0, manager.specialCont);
        Assert.False(manager.SpecialActive);
        Run(15);
        Assert.False(InScene(bat));
    }

    [Fact]
    public void SpecialPointsDoNotGrowWhileTheSpecialIsActive()
    {
        LoadQuietGame();
        var manager = Manager.Instance;
        // Setting the count to the limit and running one frame fills the special. A wave hit after
        // that must leave the count unchanged.
        manager.specialCont = manager.specialLimit;
        Run(1);
        HitBatWithWave(new Vector3(-5, -4));
        Assert.Equal(manager.specialLimit, manager.specialCont);
    }

    [Fact]
    public void SpaceFiresAWaveAndHidesTheEyeUntilTheNextIsReady()
    {
        LoadQuietGame();
        var eye = Find("Eye");
        // The wave is counted one frame after the press, and the eye is hidden by then. A second
        // press while the eye is hidden adds no wave, and 100 frames (2 s) later the eye shows
        // again.
        Run(1, KeyCode.Space);
        Run(1);
        Assert.Single(Tagged("Wave"));
        Assert.False(eye.activeSelf);
        Run(1, KeyCode.Space);
        Run(1);
        Assert.Single(Tagged("Wave"));
        Run(100);
        Assert.True(eye.activeSelf);
    }

    [Fact]
    public void RRestartsTheGameAndBackMenuOpensTheMenu()
    {
        LoadQuietGame();
        Run(10, KeyCode.D);
        var player = Find("Player");
        // R asks for MainGame during a frame, so the load waits until that frame ends. The new
        // Player is a different object, back at the origin.
        Run(1, KeyCode.R);
        Assert.Equal("MainGame", SceneManager.activeScene);
        Assert.NotSame(player, Find("Player"));
        AssertAt(Find("Player").transform, 0, 0);
        // Called outside a frame, so the menu is built at once.
        Find("Manager").GetComponent<Reloader>().BackMenu();
        Assert.Equal("MenuScene", SceneManager.activeScene);
    }

    [Fact]
    public void BatMovesAndFiresFourWavesAndAScreamThatVanishInTime()
    {
        Load("BatScene");
        var bat = Find("bat").transform;
        // 50 frames at velocity 4 move the bat 4 units, and posLeft, its child at local (−1, 0),
        // follows to (3, 0).
        Run(50, KeyCode.D);
        AssertAt(bat, 4, 0);
        AssertAt(Find("posLeft").transform, 3, 0);
        Run(1, KeyCode.Space);
        // One press yields four objects tagged Wave plus a Scream. The waves are gone after 55
        // frames (1.1 s), while Scream outlives them and is gone within 100 more.
        Assert.Equal(4, Tagged("Wave").Count);
        Assert.NotNull(Find("Scream"));
        Run(55);
        Assert.Empty(Tagged("Wave"));
        Assert.NotNull(Find("Scream"));
        Run(100);
        Assert.Null(Find("Scream"));
    }

    [Fact]
    public void OneMothAtATimeDriftsInAndTheNextSpawnsAfterAHit()
    {
        Load("BatScene");
        Run(1);
        var moth = Assert.Single(Tagged("Moth"));
        // The spawn positions are x = ±8, and one frame after loading a single moth stands at one
        // of them.
        Assert.Equal(8f, System.Math.Abs(moth.transform.position.x));
        Run(110);
        var next = Assert.Single(Tagged("Moth"));
        Assert.NotSame(moth, next);
        Assert.True(System.Math.Abs(next.transform.position.x) > 7);
        // A wave copied onto the moth's position overlaps it; one frame later the single moth is a
        // different object.
        Object.Instantiate(Find("bat").GetComponent<BatBehaviour>().wavePrefab, next.transform.position, Quaternion.identity);
        Run(1);
        Assert.NotSame(next, Assert.Single(Tagged("Moth")));
    }

    [Fact]
    public void AsTheNetworkHostTheBatTurnsBlue()
    {
        Load("BatScene");
        Run(1);
        // BatScene sets NetworkServer.active, so isServer is true when OnStartLocalPlayer and
        // Start run on the first frame.
        Assert.Equal(Color.blue, Find("bat").GetComponent<SpriteRenderer>().color);
    }

    [Fact]
    public void AsANetworkClientTheBatKeepsItsColour()
    {
        Load("BatScene");
        // The flag is cleared after loading but before the first frame, which is when
        // OnStartLocalPlayer and Start run.
        NetworkServer.active = false;
        var sprite = Find("bat").GetComponent<SpriteRenderer>();
        var colour = sprite.color;
        Run(1);
        Assert.Equal(colour, sprite.color);
    }
}
