// The scenes that the engine would load, built in code; art and sound are blank placeholders
// (a SpriteRenderer with only its colour, AudioClips with only a name).
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Seconds per frame that the host and the tests pass to SceneManager.Frame. Fifty frames make
    /// one second of Time.timeSinceLevelLoad, so a one-second cooldown or lifetime set below spans
    /// 50 frames.
    /// </summary>
    public const float FrameTime = 0.02f;

    /// <summary>Registers MenuScene, MainGame and BatScene with the engine.</summary>
    public static void Register()
    {
        // LoadScene runs the builder stored under a name after it clears the old objects. Register
        // writes into a dictionary by name, so registering a name again replaces its builder.
        SceneManager.Register("MenuScene", MenuScene);
        SceneManager.Register("MainGame", MainGame);
        SceneManager.Register("BatScene", BatScene);
    }

    static void MenuScene()
    {
        // Menu carries both MenuController and ScoreManager. Score holds the Animator and the Text
        // they drive, so one object serves as both the score panel and the best-time label.
        var menu = Place("Menu");
        var controller = menu.AddComponent<MenuController>();
        controller.animCredits = Place("Credits").AddComponent<Animator>();
        var score = Place("Score");
        controller.animScore = score.AddComponent<Animator>();
        menu.AddComponent<ScoreManager>().txtScore = score.AddComponent<Text>();
    }

    static void MainGame()
    {
        // Sonar, Wave and the enemies are prefabs: they get a trigger box but are never passed to
        // SceneManager.Add. Their behaviours therefore get no Awake or frames until Instantiate
        // puts a copy in the scene.
        var sonar = Prefab("Sonar", "Sonar", true);
        var ring = sonar.AddComponent<SonarBehaviour>();
        ring.sprite = sonar.AddComponent<SpriteRenderer>();
        ring._scaleFactor = 1;
        ring._scaleMinus = 0.5f;
        ring._velSonar = 4;
        ring._LimitSize = 6;
        // The wave's box is 3 by 3. The sonar's box stays 1 by 1, and its reach comes from its
        // localScale, which the overlap test multiplies in.
        var wave = Prefab("Wave", "Wave", true, 3);
        wave.AddComponent<WaveBehaviour>().timeDeath = 1;

        // The player's box is a trigger, so every overlap with the player takes the
        // trigger-message path rather than OnCollisionEnter2D.
        var player = Place("Player", "Player");
        Box(player, true);
        player.AddComponent<PlayerInstance>();
        player.AddComponent<PlayerMovement>()._velocity = 5;
        var sonarShot = player.AddComponent<PlayerSonar>();
        sonarShot._sonar = sonar;
        sonarShot._coolDown = 1;
        var waveShot = player.AddComponent<BatBehaviour1>();
        waveShot.wavePrefab = wave;
        waveShot._LimitTimer = 2;
        waveShot.EyeUI = Place("Eye");
        var health = player.AddComponent<PlayerHealthManager>();
        health.slider = Place("Life").AddComponent<Slider>();
        var gameOver = Place("GameOver");
        health.animGameOver = gameOver.AddComponent<Animator>();
        health.finalScore = gameOver.AddComponent<Text>();

        var managerObject = Place("Manager");
        var manager = managerObject.AddComponent<Manager>();
        manager.TimerTxt = Place("Timer").AddComponent<Text>();
        var special = Place("Special");
        manager.Fill = special.AddComponent<Image>();
        manager.anim = special.AddComponent<Animator>();
        manager.specialLimit = 3;
        managerObject.AddComponent<Reloader>();

        // Both spawners share one array of prefabs: index 0 is the bat and index 1 the moth. The
        // tests' Spawn helper relies on this order.
        var enemies = new[] { Enemy("Bat", TypeSpawn.bat), Enemy("Moth", TypeSpawn.moth) };
        foreach (var (x, y) in new[] { (-8f, 4f), (8f, -4f) })
        {
            // The spawners sit at opposite corners, inside the walls.
            var spawner = Place("Spawner", "Untagged", x, y).AddComponent<SpawnEnemyScript>();
            spawner._prefab = enemies;
            spawner._timeToSpawn = 20;
            spawner._rateTime = 2;
        }
        // Four walls tagged Limit form a closed frame. The side walls are 1 wide and 13 tall at x
        // = ±10, and the top and bottom walls are 21 wide and 1 tall at y = ±6, so they meet at
        // the corners. Enemy boxes are triggers, so an enemy meeting a wall still gets trigger
        // messages: one trigger in a pair is enough.
        foreach (var (x, y, width, height) in new[] { (-10f, 0f, 1f, 13f), (10f, 0f, 1f, 13f), (0f, 6f, 21f, 1f), (0f, -6f, 21f, 1f) })
        {
            Box(Place("Wall", "Limit", x, y), false, width, height);
        }
    }

    static GameObject Enemy(string name, TypeSpawn type)
    {
        var enemy = Prefab(name, name, true);
        // Enemies start on layer 7. The tests expect layer 6 once a sonar reaches an enemy or its
        // life runs out, and layer 7 again once it is out of the sonar.
        enemy.layer = 7;
        var movement = enemy.AddComponent<EnemyMovement>();
        movement.type = type;
        movement._velocity = 1.5f;
        movement.lifeLimit = 4;
        movement.sprite = enemy.AddComponent<SpriteRenderer>();
        movement.source = enemy.AddComponent<AudioSource>();
        movement.clips = new[] { new AudioClip { name = name + " cry 1" }, new AudioClip { name = name + " cry 2" } };
        // 2 matches the number of clips in the array above.
        movement.maxRangeClips = 2;
        return enemy;
    }

    static void BatScene()
    {
        // NetworkServer.active is a static flag, so it stays true after BatScene until something
        // clears it; the client test sets it false after loading.
        NetworkServer.active = true;
        var bat = Place("bat", "Player");
        Box(bat, false);
        var behaviour = bat.AddComponent<BatBehaviour>();
        behaviour.velocity = 4;
        behaviour.limitTimer = 1;
        behaviour.wavePrefab = Wave("Wave");
        behaviour.waveUpPrefab = Wave("WaveUp");
        behaviour.waveDownPrefab = Wave("WaveDown");
        // Scream is made with new GameObject but not passed to SceneManager.Add, so, like a
        // prefab, it stays out of the scene until it is copied.
        behaviour.batScream = new GameObject("Scream");
        behaviour.batScream.AddComponent<SelfDestroy>();
        // The spawn points are children of the bat, one unit to each side. Transform.position adds
        // the parent's position, so they move with the bat.
        behaviour.posLeft = SpawnPoint("posLeft", bat, -1, 0);
        behaviour.posRight = SpawnPoint("posRight", bat, 1, 0);
        behaviour.posUp = SpawnPoint("posUp", bat, 0, 1);
        behaviour.posDown = SpawnPoint("posDown", bat, 0, -1);
        bat.AddComponent<SpriteRenderer>();
        bat.AddComponent<PlayerBehaviour>();

        // Every box in BatScene is solid: the bat, the moth and all three waves. Contacts among
        // them therefore arrive only as OnCollisionEnter2D, once, when an overlap begins.
        var moth = Prefab("Moth", "Moth", false);
        moth.AddComponent<EnemyBehaviour>().type = 1;
        var spawner = Place("EnemyController").AddComponent<SpawnEnemy>();
        spawner.enemy = moth;
        spawner.spawn1 = new Vector3(-8, 0);
        spawner.spawn2 = new Vector3(8, 0);
    }

    static GameObject Wave(string name)
    {
        // Half-size boxes, and solid where MainGame's wave is a trigger.
        var wave = Prefab(name, "Wave", false, 0.5f);
        wave.AddComponent<WaveBehaviour>().timeDeath = 1;
        return wave;
    }

    static GameObject SpawnPoint(string name, GameObject parent, float x, float y)
    {
        var point = Place(name);
        point.transform.parent = parent.transform;
        point.transform.localPosition = new Vector3(x, y);
        return point;
    }

    /// <summary>An object of the scene; its behaviours get Awake as they are added.</summary>
    static GameObject Place(string name, string tag = "Untagged", float x = 0, float y = 0)
    {
        var obj = new GameObject(name) { tag = tag };
        obj.transform.position = new Vector3(x, y);
        // Place adds the object before the caller attaches behaviours. Each behaviour's Awake
        // therefore runs inside AddComponent, before the fields set on the caller's next lines,
        // and those fields are only ready by Start.
        SceneManager.Add(obj);
        return obj;
    }

    /// <summary>A prefab: never in the scene, only copied into it.</summary>
    static GameObject Prefab(string name, string tag, bool trigger, float size = 1)
    {
        // No SceneManager.Add here, so a prefab's behaviours never get Awake. Instantiate copies
        // their field values, including those set after AddComponent.
        var prefab = new GameObject(name) { tag = tag };
        Box(prefab, trigger, size, size);
        return prefab;
    }

    static void Box(GameObject obj, bool trigger, float width = 1, float height = 1)
    {
        // Contacts use only an object's first Collider2D, so each object gets exactly one box.
        var box = obj.AddComponent<Collider2D>();
        box.isTrigger = trigger;
        box.size = new Vector3(width, height);
    }
}
