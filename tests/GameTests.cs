using System.IO;
using System.Linq;
using System.Reflection;
using Lean.Touch;
using UnityEngine;
using Xunit;

public class GameTests
{
    static GameManager gm => GameManager.Instance;
    static GameObject player => Scene.Find("Player");
    static PlayerController controller => player.GetComponent<PlayerController>();
    static ObstacleSpawner obstacles => Scene.Find("ObstacleSpawner").GetComponent<ObstacleSpawner>();
    static GameObject obstacle => obstacles.obstaclePrefabs[0];
    static minerSpawner bombs => Scene.Find("minerSpawner").GetComponent<minerSpawner>();

    public GameTests()
    {
        PlayerPrefs.path = Path.GetTempFileName();
        UnityEngine.Random.InitState(1);
        Scene.Load();
    }

    static void Tap()
    {
        LeanTouch.Tap();
        Engine.Frame();
    }

    static void Lose()
    {
        Tap();
        Engine.Run(3);
    }

    static void Restart() => Scene.Click(gm.restartButton);

    static GameObject Spawn(GameObject template, float x, float y)
    {
        var clone = Object.Instantiate(template, new Vector3(x, y, 0), Quaternion.identity);
        Engine.Frame();
        return clone;
    }

    static GameObject[] Obstacles() => Engine.objects.Where(o => o.layer == Scene.obstacleLayer).ToArray();

    [Fact]
    public void TapInMenuStartsRunAndJumps()
    {
        Assert.Equal(GameState.Menu, gm.currentState);
        Tap();
        Assert.Equal(GameState.Playing, gm.currentState);
        Assert.Equal("当前分数:0", gm.ScoreText.text);
        Assert.False(gm.StartText.activeSelf);
        Assert.Equal(1, controller.jumpIndex);
        Assert.True(player.transform.position.y > 0.2f);
    }

    [Fact]
    public void JumpsTwiceInAirAgainAfterLandingAndOnSpace()
    {
        Input.pressed = KeyCode.Space;
        Engine.Frame();
        Assert.Equal(0, controller.jumpIndex);
        Tap();
        Engine.Run(0.1f);
        Tap();
        Assert.Equal(2, controller.jumpIndex);
        Engine.Run(0.1f);
        float rising = player.GetComponent<Rigidbody2D>().velocity.y;
        Tap();
        Assert.True(player.GetComponent<Rigidbody2D>().velocity.y < rising);
        Engine.Run(0.7f);
        Assert.Equal(0, controller.jumpIndex);
        Input.pressed = KeyCode.Space;
        Engine.Frame();
        Assert.Equal(1, controller.jumpIndex);
    }

    [Fact]
    public void SpeedAndScoreRiseWhilePlaying()
    {
        Engine.Run(1);
        Assert.Equal(10, gm.gameSpeed);
        Tap();
        float speed = gm.gameSpeed;
        Engine.Run(1);
        Assert.Equal(speed + gm.speedIncreaseRate, gm.gameSpeed, 3);
        Assert.InRange(gm.score, 10.2f, 10.4f);
        Assert.Equal("当前分数:" + gm.score.ToString("0"), gm.ScoreText.text);
    }

    [Fact]
    public void BestScoreIsSavedWhenBeatenAndShownAtLoad()
    {
        Lose();
        Assert.Equal((int)gm.score, PlayerPrefs.GetInt("highScore", 0));
        Assert.Equal("历史最高分:" + (int)gm.score, gm.HightScoreText.text);
        PlayerPrefs.SetInt("highScore", 1000);
        Restart();
        Assert.Equal("历史最高分:1000", gm.HightScoreText.text);
        Lose();
        Assert.Equal(1000, PlayerPrefs.GetInt("highScore", 0));
    }

    [Fact]
    public void ObstacleReachingPlayerEndsRun()
    {
        Lose();
        Assert.Equal(GameState.GameOver, gm.currentState);
        Assert.True(gm.gameoverUI.activeSelf);
        Assert.True(gm.playableDirector.played);
        Assert.Equal(0, gm.gameSpeed);
        var xs = Obstacles().Select(o => o.transform.position.x).ToArray();
        Engine.Run(2);
        Assert.Equal(xs, Obstacles().Select(o => o.transform.position.x));
    }

    [Fact]
    public void BombsReachingMonsterWinTheGame()
    {
        var monster = Scene.Find("Monster").GetComponent<Enemy>();
        Spawn(bombs.flyingPrefab[0], -8, 2);
        Assert.True(monster.healthyBar.activeSelf);
        Assert.Equal(0.9f, monster.healthyBarImage.fillAmount, 3);
        Assert.Equal(Color.red, monster.spriteRenderer.color);
        Engine.Run(0.32f);
        Assert.Equal(Color.white, monster.spriteRenderer.color);
        Spawn(obstacle, -8, 0);
        Assert.Equal(0.9f, monster.healthyBarImage.fillAmount, 3);
        for (int i = 0; i < 8; i++)
        {
            Spawn(bombs.spawnPrefab[0], -8, i * 0.5f);
        }
        Assert.False(gm.gamewinUI.activeSelf);
        Spawn(bombs.spawnPrefab[0], -8, 5);
        Assert.True(gm.gamewinUI.activeSelf);
        Assert.Equal(true, controller.ani.parameters["win"]);
        Assert.Null(Scene.Find("Monster"));
    }

    [Fact]
    public void RestartReloadsMenuAndOneTapStartsOneRun()
    {
        Lose();
        Restart();
        Assert.Equal(GameState.Menu, gm.currentState);
        Assert.True(gm.StartText.activeSelf);
        Assert.False(gm.gameoverUI.activeSelf);
        Tap();
        Assert.Equal(GameState.Playing, gm.currentState);
        Assert.Equal(1, controller.jumpIndex);
    }

    [Fact]
    public void ObstaclesComeFasterWithSpeedAndGoAfterTenSeconds()
    {
        var next = typeof(ObstacleSpawner).GetField("nextSpawnTime", BindingFlags.Instance | BindingFlags.NonPublic);
        Tap();
        var first = Assert.Single(Obstacles());
        Assert.Equal(12, first.transform.position.x);
        Assert.InRange((float)next.GetValue(obstacles) - Time.time, 0.75f, 1.5f);
        Engine.Run(9.9f);
        Assert.Contains(first, Engine.objects);
        Engine.Run(0.12f);
        Assert.DoesNotContain(first, Engine.objects);
        Restart();
        Engine.Run(13);
        Tap();
        Assert.InRange((float)next.GetValue(obstacles) - Time.time, 0.45f, 0.9f);
    }

    [Fact]
    public void BombsSpawnInMenuGoAfterFiveSecondsAndThrowThePlayer()
    {
        Engine.Run(5);
        var bomb = Engine.objects.First(o => o.CompareTag("Miner"));
        Engine.Run(5);
        Assert.DoesNotContain(bomb, Engine.objects);
        bomb = Spawn(bombs.spawnPrefab[0], 0.9f, 0);
        Assert.DoesNotContain(bomb, Engine.objects);
        Assert.True(player.GetComponent<Rigidbody2D>().velocity.y > 20);
        Assert.NotNull(Scene.Find("Boom(Clone)"));
        Engine.Run(0.4f);
        Assert.Null(Scene.Find("Boom(Clone)"));
    }

    [Fact]
    public void WhateverReachesTheEndIsDestroyed()
    {
        var rock = Spawn(obstacle, -10, 0);
        var bomb = Spawn(bombs.flyingPrefab[0], -10, 2);
        Assert.DoesNotContain(rock, Engine.objects);
        Assert.DoesNotContain(bomb, Engine.objects);
    }

    [Fact]
    public void BackgroundScrollsRepeatsAndStopsAndDecorationsGo()
    {
        var background = Scene.Find("Background").transform;
        float x = background.position.x;
        Engine.Run(0.5f);
        Assert.Equal(x - 5, background.position.x, 2);
        Engine.Run(0.6f);
        Assert.InRange(background.position.x, -2, 0);
        Lose();
        x = background.position.x;
        var decoration = Engine.objects.First(o => o.name == "Cloud(Clone)" || o.name == "Bush(Clone)");
        Engine.Run(8);
        Assert.Equal(x, background.position.x);
        Assert.DoesNotContain(decoration, Engine.objects);
    }

    [Fact]
    public void CameraShakesBackToRestAndDropsShakesDuringOne()
    {
        var camera = Scene.Find("Main Camera").transform;
        var rest = camera.position;
        Spawn(bombs.flyingPrefab[0], -8, 2);
        Assert.NotEqual(rest, camera.position);
        Engine.Run(0.3f);
        Spawn(obstacle, -10, 0);
        Engine.Run(0.24f);
        Assert.Equal(rest, camera.position);
    }

    [Fact]
    public void SpeedRisesByFourAndEffectsShowAfterThirteenSeconds()
    {
        Engine.Run(12.9f);
        Assert.Equal(10, gm.gameSpeed);
        Assert.DoesNotContain(gm.effect, e => e.activeSelf);
        Engine.Run(0.2f);
        Assert.Equal(14, gm.gameSpeed);
        Assert.All(gm.effect, e => Assert.True(e.activeSelf));
    }

    [Fact]
    public void PlayerPushedBackSlidesBackWhilePlaying()
    {
        Spawn(bombs.spawnPrefab[0], 0.9f, 0);
        float x = player.transform.position.x;
        Assert.True(x < 0);
        Engine.Run(0.5f);
        Assert.Equal(x, player.transform.position.x);
        Tap();
        Engine.Run(0.5f);
        Assert.True(player.transform.position.x > x);
    }
}
