/*
 * Holds the game state and speed in a static instance that movers and spawners read each frame.
 * Start, game-over and win events switch the state. Both endings record the high score in
 * PlayerPrefs and set the speed to zero. While playing, speed rises steadily and score accumulates
 * from it.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance;
    public GameState currentState;
    public float gameSpeed = 10f;
    public float speedIncreaseRate = 0.2f;
    public float score;
    public int highScore;

    [Header("UI")]
    public TextMeshProUGUI ScoreText;
    public TextMeshProUGUI HightScoreText;
    public GameObject StartText;
    public GameObject gameoverUI;
    public GameObject gamewinUI;
    public Button restartButton;
    public Button restartButton1;
    public GameObject[] effect;

    public PlayableDirector playableDirector;
    private void Awake()
    {
        // SpeedUp runs once, 13 seconds after Awake and whatever the state, turning on the effect
        // objects and adding 4 to the speed.
        Invoke("SpeedUp", 13);
        // Time.timeScale persists across scene loads, so each reload from the restart buttons
        // starts at normal speed.
        Time.timeScale = 1;
        Instance = this;
        EventHander.OnGameStartEvent += EventHander_OnGameStartEvent;
        EventHander.OnGameOverEvent += EventHander_OnGameOverEvent;
        EventHander.OnWinEvent += EventHander_OnWinEvent;

        highScore = PlayerPrefs.GetInt("highScore", 0);
        HightScoreText.text = string.Format("历史最高分:{0}",highScore);

        restartButton.onClick.AddListener(() =>
        {
            SceneManager.LoadScene(0);
        });

        restartButton1.onClick.AddListener(() =>
        {
            SceneManager.LoadScene(0);
        });
    }
    /// <summary>
    /// The events are static and outlive the scene, so the handlers are removed here and a reloaded
    /// scene's manager subscribes again.
    /// </summary>
    private void OnDisable()
    {
        EventHander.OnGameStartEvent -= EventHander_OnGameStartEvent;
        EventHander.OnGameOverEvent -= EventHander_OnGameOverEvent;
        EventHander.OnWinEvent -= EventHander_OnWinEvent;
    }
    private void Update()
    {
        if (currentState!=GameState.Playing)
        {
            return;
        }
       gameSpeed += speedIncreaseRate * Time.deltaTime;
        // Score grows by speed times time: at speed 10 for one second it gains 10 points.
        score +=  gameSpeed * Time.deltaTime;
        ScoreText.text = "当前分数:" + score.ToString("0");
    }

    private void EventHander_OnGameStartEvent()
    {
        currentState = GameState.Playing;
        score = 0;
        StartText.SetActive(false);
    }

    private void EventHander_OnGameOverEvent()
    {
        playableDirector.Play();
        GameFinish();
        gameoverUI.SetActive(true);
    }

    private void EventHander_OnWinEvent()
    {
        GameFinish();
        gamewinUI.SetActive(true);
    }

    private void GameFinish()
    {
        currentState = GameState.GameOver;
        if (score > highScore)
        {
            // The fractional score is truncated when stored, so 57.9 becomes 57.
            highScore = (int)score;
        }
        PlayerPrefs.SetInt("highScore", highScore);
        HightScoreText.text = string.Format("历史最高分:{0}", highScore);
        gameSpeed = 0;
    }

    private void SpeedUp()
    {
        for (int i = 0; i < effect.Length; i++)
        {
            effect[i].SetActive(true);
        }
        gameSpeed += 4;
    }
}

public enum GameState
{
    Menu,
    Playing,
    GameOver,

}
