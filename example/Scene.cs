// Scene 0 as the Unity scene would hold it, built in code on the stand-in; the art is blank.
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scene
{
    public const int obstacleLayer = 8;

    public static void Load()
    {
        SceneManager.scenes[0] = Build;
        SceneManager.LoadScene(0);
        Engine.Frame();
        Engine.Frame();
    }

    public static void Click(Button button)
    {
        button.onClick.Invoke();
        Engine.Frame();
        Engine.Frame();
    }

    public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name);

    static void Build()
    {
        new GameObject("Main Camera").AddComponent<CameraShake>().transform.position = new Vector3(0, 0, -10);

        var gm = new GameObject("GameManager").AddComponent<GameManager>();
        gm.ScoreText = new GameObject("ScoreText").AddComponent<TextMeshProUGUI>();
        gm.HightScoreText = new GameObject("HightScoreText").AddComponent<TextMeshProUGUI>();
        gm.StartText = new GameObject("StartText");
        gm.gameoverUI = Hidden("gameoverUI");
        gm.restartButton = gm.gameoverUI.AddComponent<Button>();
        gm.gamewinUI = Hidden("gamewinUI");
        gm.restartButton1 = gm.gamewinUI.AddComponent<Button>();
        gm.effect = new[] { Hidden("effect"), Hidden("effect") };
        gm.playableDirector = new GameObject("Timeline").AddComponent<PlayableDirector>();

        var sound = new GameObject("SoundManager").AddComponent<SoundManager>();
        typeof(SoundManager).GetField("audioSource", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(sound, sound.gameObject.AddComponent<AudioSource>());
        sound.failAudio = new[] { Clip("fail1"), Clip("fail2") };

        Box("Ground", 0, -1, 40, 1, false).tag = "ground";
        var player = Box("Player", 0, 0, 1, 1, false);
        player.tag = "Player";
        player.AddComponent<Rigidbody2D>().mass = 20;
        var controller = player.AddComponent<PlayerController>();
        controller.ani = player.AddComponent<Animator>();
        controller.jumpAudio = new[] { Clip("jump1"), Clip("jump2") };
        controller.winAudio = Clip("win");
        controller.obstacleLayer = 1 << obstacleLayer;

        var monster = Box("Monster", -8, 2.5f, 2, 6, true).AddComponent<Enemy>();
        monster.spriteRenderer = monster.gameObject.AddComponent<SpriteRenderer>();
        monster.healthyBar = Hidden("HealthBar");
        monster.healthyBarImage = monster.healthyBar.AddComponent<Image>();
        monster.AudioClip = Clip("hit");
        Box("End", -10, 2.5f, 1, 6, true).tag = "ObstacleLayer";

        var background = new GameObject("Background");
        background.AddComponent<RepeatBackground>();
        var width = background.AddComponent<BoxCollider2D>();
        width.size = new Vector2(20, 10);
        width.enabled = false;

        var obstacles = Spawner<ObstacleSpawner>("ObstacleSpawner");
        obstacles.obstaclePrefabs = new[] { Obstacle("Rock"), Obstacle("Stump") };
        obstacles.flyingObstaclePrefab = new[] { Obstacle("Bird") };
        obstacles.minHeight = 1.5f;
        obstacles.maxHeight = 2.5f;

        var bombs = Spawner<minerSpawner>("minerSpawner");
        bombs.spawnPrefab = new[] { Bomb("Bomb") };
        bombs.flyingPrefab = new[] { Bomb("FlyingBomb") };
        bombs.minHeight = 1.5f;
        bombs.maxHeight = 3;

        Spawner<BackgroundSpawner>("BackgroundSpawner").backgroundPrefab = new[] { new GameObject("Cloud", true), new GameObject("Bush", true) };
    }

    static AudioClip Clip(string name) => new AudioClip { name = name };

    static GameObject Hidden(string name)
    {
        var hidden = new GameObject(name);
        hidden.SetActive(false);
        return hidden;
    }

    static GameObject Box(string name, float x, float y, float width, float height, bool trigger, bool template = false)
    {
        var box = new GameObject(name, template);
        box.transform.position = new Vector3(x, y, 0);
        var collider = box.AddComponent<BoxCollider2D>();
        collider.size = new Vector2(width, height);
        collider.isTrigger = trigger;
        return box;
    }

    static T Spawner<T>(string name) where T : MonoBehaviour, new()
    {
        var spawner = new GameObject(name).AddComponent<T>();
        spawner.transform.position = new Vector3(12, 0, 0);
        return spawner;
    }

    static T Mover<T>(string name, bool trigger) where T : MovingObject, new()
    {
        var mover = Box(name, 0, 0, 1, 1, trigger, true).AddComponent<T>();
        mover.partiacl = new GameObject(name + "Dust", true);
        mover.clips = Clip(name + "Crash");
        return mover;
    }

    static GameObject Obstacle(string name)
    {
        var obstacle = Mover<MovingObject>(name, true).gameObject;
        obstacle.layer = obstacleLayer;
        return obstacle;
    }

    static GameObject Bomb(string name)
    {
        var bomb = Mover<Miner>(name, false);
        bomb.boomEffect = new GameObject("Boom", true);
        bomb.gameObject.tag = "Miner";
        return bomb.gameObject;
    }
}
