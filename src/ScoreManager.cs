/*
 * Tracks the score, the combo multiplier and the level, and mirrors them in UI text. Every score
 * change restarts a wait timer: during the wait the combo meter fills and raises the combo up to
 * x5, and afterwards it drains and lowers the combo. Reaching x5 starts rage and falling below x5
 * ends it; the level and the best score persist in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : Singleton<ScoreManager> {
    [Header("UI")]
    [SerializeField] Text levelText;
    [SerializeField] Text scoreText;

    [SerializeField] Text comboText;
    [SerializeField] Image comboFill;

    [Header("Animators")]
    [SerializeField] Animator scoreAnim;
    [SerializeField] Animator comboAnim;
    [SerializeField] float comboDecreaseSpeed = 0.5f;
    [SerializeField] float comboIncreaseSpeed = 0.3f;

    [SerializeField] float comboWaitTime = 0.5f;

    /// <summary>
    /// Indexed by the combo value, so index 0 is never used; a combo at or beyond the array length
    /// keeps the last colors it was given.
    /// </summary>
    [SerializeField] Color[] comboColors;

    int score;
    int level;

    int combo = 1;

    float comboCounter;
    float comboWaitTimer;
    float comboDecreaseTimer = 1;

    bool rageMode;

    public delegate void OnRageModeAction(bool active);
    public event OnRageModeAction OnRageMode;

    private int bestScore;

    public bool Rage {
        get { return rageMode; }
    }

    public int Score {
        get { return score; }
        // Callers pass old score plus Combo, the multiplier, so one slice adds combo. Example:
        // score 10 at x3 becomes 13.
        set {
            // Each score change restarts the wait, keeping the combo meter in its filling phase.
            comboWaitTimer = 0;
            score = value;

            scoreText.text = Score.ToString();
            scoreAnim.SetTrigger("Up");
        }
    }

    public int BestScore {
        get {
            // Reads the stored best and, if the current score beats it, saves the score as the new
            // best, so reading this property can write to prefs.
            bestScore = PlayerPrefs.GetInt("bestScore", 0);
            if (Score > bestScore)
            {
                BestScore = Score;
            }

            return bestScore;
        }

        private set {
            bestScore = value;
            PlayerPrefs.SetInt("bestScore", bestScore);

        }
    }

    public int Combo {
        get {
            return combo;
        }

        private set {

            combo = value;
            comboText.text = "x" + combo;
            // x5 and above means rage; falling below ends rage only if it was on, so listeners get
            // no extra stop event.
            if (combo >= 5)
            {
                ActivateRage();
            }
            else
            {
                if (rageMode)
                {
                    StopRage();
                }
            }

            if (combo < comboColors.Length)
            {
                comboFill.color = comboColors[combo];
                comboText.color = comboColors[combo];
            }

            comboAnim.SetTrigger("Up");
        }

    }

    public int Level {
        get {
            return level;
        }
        set {
            level = value;
            levelText.text = "关卡 " + level.ToString();
        }
    }

    protected override void Awake () {
        base.Awake();
        Score = 0;
        Combo = 1;

        Level = PlayerPrefs.GetInt("level", 1);

        comboCounter = 0;
        // Starting the wait timer at comboWaitTime puts the meter in its draining phase until the
        // first score.
        comboWaitTimer = comboWaitTime;
    }

    void Update () {
        if (Input.GetMouseButtonUp(0))
        {
            // Releasing the mouse ends the filling phase at once.
            comboWaitTimer = comboWaitTime;
        }

        UpdateCombo();
    }

    protected override void OnDestroy () {
        base.OnDestroy();
        PlayerPrefs.SetInt("level", level);
        if (Score > BestScore)
        {
            BestScore = Score;
        }
    }

    void UpdateCombo () {
        comboWaitTimer += Time.deltaTime;

        if (comboWaitTimer >= comboWaitTime)
        {
            if (comboCounter > 0)
            {
                // Draining: at a speed of 0.5, a full meter empties in 2 seconds; the combo then
                // drops one step and the meter refills to full for the next step.
                comboCounter -= Time.deltaTime * comboDecreaseSpeed;

                if (comboCounter <= 0)
                {
                    comboCounter = 0;

                    if (Combo > 1)
                    {
                        Combo--;

                        if (Combo >= 1)
                        {
                            comboCounter = 1;
                        }
                    }
                }
            }
        }
        else
        {
            // Filling: at a speed of 0.3, the meter needs about 3.3 seconds spent inside the wait
            // window to add one step, up to x5.
            if (Combo <= 5)
            {
                if (comboCounter < 1)
                {
                    comboCounter += Time.deltaTime * comboIncreaseSpeed;
                }

                if (comboCounter >= 1)
                {
                    if (Combo < 5)
                    {
                        comboCounter = 0;
                        Combo++;
                    }
                }
            }
        }

        // The displayed fill eases 20% toward the clamped meter value each frame rather than
        // jumping.
        comboFill.fillAmount = Mathf.Lerp(comboFill.fillAmount, Mathf.Clamp(comboCounter, 0, 1), 0.2f);
    }

    void ActivateRage () {
        rageMode = true;

        if (OnRageMode != null)
        {
            OnRageMode(true);
        }
    }

    void StopRage () {
        rageMode = false;

        if (OnRageMode != null)
        {
            OnRageMode(false);
        }
    }

    public void ResetCombo () {
        // Raises the stop event even when rage was off.
        StopRage();
        Combo = 1;
        comboCounter = 0;
    }
}
