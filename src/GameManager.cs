/*
 * Runs the game flow across scenes. It saves the level, reloads scenes for the next level or a
 * restart, and shows the win or loss screen after a delay and an interstitial ad request. Rewarded
 * ad results come back through the two Complete methods, which revive the player or add money. The
 * static time and vic fields outlive scene loads: time counts restarts from 1, and vic records
 * whether the last load followed a win.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public enum GameState
{
    MainMenu,
    Gameplay,
    Pause,
    GameOver,
    Win
}

public enum LevelType
{
    Normal,
    Endless
}

public class GameManager : Singleton<GameManager> {
    public delegate void OnGameStateChangeAction(GameState previous, GameState current);
    public OnGameStateChangeAction OnGameStateChange;

    [SerializeField] LevelType levelType;

    [SerializeField] Animator loadingScreen;
    [SerializeField] UIGameplay UIGameplay;
    [SerializeField] private GameObject ShopCanvas;

    Player player;

    GameState currentGameState = GameState.MainMenu;
    public GameState CurrentGameState {
        get { return currentGameState; }
        private set {
            if (currentGameState == value)
                return;

            // The event is raised before the assignment, so a handler that reads CurrentGameState
            // still sees the previous state; setting the same state raises nothing.
            OnGameStateChange?.Invoke(currentGameState, value);
            currentGameState = value;
        }
    }

    int level;
    public int Level {
        get { return level; }
        set { level = value; }
    }

    public static int time = 1;
    public static bool vic = true;

    protected override void Awake() {
        base.Awake();
        // Falls back to level 1 when no level has been saved yet.
        level = PlayerPrefs.GetInt("level", 1);
    }

    void Start() {
        player = FindObjectOfType<Player>();
    }

    public void NextLevel() {
        vic = true;
        // Saves the level so that the freshly loaded scene reads it back in Awake, then always
        // loads build index 1.
        PlayerPrefs.SetInt("level", level);
        SceneManager.LoadScene(1);
    }

    public void Restart() {
        vic = false;
        ++time;
        PlayerPrefs.SetInt("level", level);
        // Reloads the active scene by name after saving the level, so the reloaded scene reads the
        // level back in Awake.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void GameOver(bool playerWon) {
        if (playerWon)
        {
            StartCoroutine(Win(1.5f));
        }
        else
        {
            StartCoroutine(Lost(1.5f));

        }
    }

    IEnumerator Lost(float time = 1.5f) {
        // The parameter shadows the static time field, so the wait is always the delay passed in,
        // not the restart count.
        yield return new WaitForSeconds(time);

        SDKManager.GetInstance().AdShowRequest_Unity((int)AdType.INTERSTITIAL, 1, "");
        UIGameplay.Lost();
    }
    IEnumerator Win(float time = 1.5f) {
        Singleton<SoundManager>.Instance.PlayWin();
        yield return new WaitForSeconds(time);

        SDKManager.GetInstance().AdShowRequest_Unity((int)AdType.INTERSTITIAL, 1, "");
        UIGameplay.Win(levelType == LevelType.Endless ? 20 : 20, Singleton<ScoreManager>.Instance.Score, Singleton<ScoreManager>.Instance.BestScore);
        // Incrementing through ScoreManager.Level also refreshes its level label, and ScoreManager
        // writes the level to prefs when it is destroyed.
        Singleton<ScoreManager>.Instance.Level++;
    }

    // Both ask for the rewarded video; ButtonAD's callback runs the matching Complete method.
    public void Revive() {
        FindObjectOfType<ButtonAD>().OnClick((int)ClickType.T7);
    }

    public void WatchAd() {
        FindObjectOfType<ButtonAD>().OnClick((int)ClickType.T8);
    }

    public void CompleteMethod2(bool completed, string advertiser) {
        Debug.Log("Closed rewarded from: " + advertiser + " -> Completed " + completed);
        if (completed)
        {
            // Moves the object named Trigger one unit back along z before reviving.
            GameObject.Find("Trigger").transform.position = new Vector3(GameObject.Find("Trigger").transform.position.x, GameObject.Find("Trigger").transform.position.y, GameObject.Find("Trigger").transform.position.z - 1);
            UIGameplay.Revive();
            player.Revive();
        }
    }

    public void CompleteMethod(bool completed, string advertiser) {
        Debug.Log("Closed rewarded from: " + advertiser + " -> Completed " + completed);
        if (completed)
        {

            // Rewarded ad bonus; an ad that was not completed adds nothing.
            Singleton<Wallet>.Instance.Money += 500;
        }
    }

    // Changes the scene
    public void LoadLevel(string name) {
        SceneManager.LoadScene(name);
    }

}
