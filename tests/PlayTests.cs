/*
 * Plays the Game scene through typed commands and checks slicing, scoring, combo and rage,
 * winning, breaking the knife on metal, level goals, settings that survive a quit, and the level
 * theme. Each test first starts the game with StartGame, NewProcess or Host.Setup, because the
 * helpers look up scene objects that exist only after that. The Objects container holds the
 * spawned bodies, and a body's children tagged Sliced are its cut pieces. LayFood or OnlyDesks
 * reshape the track before a run so the counts stay predictable. SliceAndCheckScore then steps
 * frame by frame and checks the score change at every step.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class PlayTests : GameTest
{
    const string Panels = "UI/Panels";

    /// <summary>
    /// Reads the trigger last set on the panels' Animator, so it tells which end panel was raised
    /// most recently: Win, Lost or Revive.
    /// </summary>
    static string PanelTrigger => GameObject.Find(Panels).GetComponent<Animator>().LastTrigger;

    // Stops the generator, lays food end to end ahead and moves the cleanup volume away, so
    // every slice stays countable.
    static void LayFood()
    {
        One<Generator>().nObjectsLive = -1;
        var objects = GameObject.Find("Objects").transform;
        // Destroys from the last index down, so removing a child does not shift the children still
        // to visit.
        for (int i = objects.childCount - 1; i >= 0; i--) Object.DestroyImmediate(objects.GetChild(i).gameObject);
        GameObject.Find("Trigger").transform.localPosition = new Vector3(0, 0, -1000);
        // UnlockedFood is read through a base type, so its first entry is cast to get the prefab
        // and the spacing.
        var food = (SliceableData)Assets.Instance.UnlockedFood[0];
        // Lays pieces from z 2 to below 60, food.distance apart. With a distance of 2, for
        // example, that gives 29 pieces at z 2, 4 and so on up to 58.
        for (float z = 2; z < 60; z += food.distance) Object.Instantiate(food.Prefab, new Vector3(0, 0, z), Quaternion.identity, objects);
    }

    /// <summary>
    /// Counts only grandchildren of Objects. A cut piece is counted while it stays parented under
    /// its food, and drops out once it is moved or destroyed.
    /// </summary>
    static int SlicedCount()
    {
        int count = 0;
        var objects = GameObject.Find("Objects").transform;
        for (int i = 0; i < objects.childCount; i++)
        {
            var food = objects.GetChild(i);
            for (int j = 0; j < food.childCount; j++) if (food.GetChild(j).CompareTag("Sliced")) count++;
        }
        return count;
    }

    // Slices for the given time, checking that every slice adds the combo it was cut at.
    static void SliceAndCheckScore(float seconds)
    {
        var score = ScoreManager.Instance;
        // Each step waits 0.02 s, so 50 steps make one second; 14 seconds gives 700 checked steps.
        for (int frame = 0; frame < seconds * 50; frame++)
        {
            // Reads the score, the combo and the slice count before the step, so a combo change
            // during the step does not affect the expectation. For example, combo 3 with 2 new
            // slices must add exactly 6.
            int before = score.Score, combo = score.Combo, sliced = SlicedCount();
            Host.Execute("wait 0.02");
            Assert.Equal(before + combo * (SlicedCount() - sliced), score.Score);
        }
    }

    static bool ObstacleAhead()
    {
        var objects = GameObject.Find("Objects").transform;
        float player = PlayerPosition.z;
        for (int i = 0; i < objects.childCount; i++)
        {
            var body = objects.GetChild(i);
            float ahead = body.position.z - player;
            // A body without a Sliceable counts as an obstacle only when it is more than 0.1 and
            // less than 1.9 units ahead of the player in z.
            if (body.GetComponent<Sliceable>() == null && ahead > 0.1f && ahead < 1.9f) return true;
        }
        return false;
    }

    static float[] AimFills()
    {
        var aims = GameObject.Find("UI").transform.Find("HUD/Aims");
        var fills = new float[aims.childCount];
        // Every child of HUD/Aims must have a Fill child with an Image. The fills are returned in
        // child order.
        for (int i = 0; i < fills.Length; i++) fills[i] = aims.GetChild(i).Find("Fill").GetComponent<Image>().fillAmount;
        return fills;
    }

    /// <summary>
    /// The body is instantiated with no parent, so it sits outside Objects and is ignored by
    /// SlicedCount and ObstacleAhead.
    /// </summary>
    static void PutAhead(GameObject prefab, float distance)
    {
        Object.Instantiate(prefab, PlayerPosition + new Vector3(0, 0, distance), Quaternion.identity);
    }

    [Fact]
    public void StartGoesFromLoadingToGame()
    {
        Host.Setup(Folder);
        Assert.Equal("Loading", SceneManager.GetActiveScene().name);
        Do("wait 2.1");
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Assert.NotNull(One<SDKManager>());
        Assert.NotNull(One<Player>());
        Assert.DoesNotContain("EXCEPTION", Log);
    }

    [Fact]
    public void TutorialShowsOnFirstPlayUntilCompleted()
    {
        StartGame();
        const string pan = "UI/FirstPlay/FirstPlayPan/";
        Do("click " + pan + "Tip_1/Next", "wait 0.1");
        Assert.True(Find(pan + "Tip_2/Hand").GetComponent<Animator>().GetBool("move1"));
        Do("click " + pan + "Tip_2/Next", "wait 0.1");
        Assert.True(Find(pan + "Tip_3/Hand").GetComponent<Animator>().GetBool("move2"));
        Do("click " + pan + "Tip_3/Next", "click " + pan + "Tip_4/Next");
        Assert.Null(GameObject.Find("UI/FirstPlay/FirstPlayPan"));

        // Restart reloads the level, and the finished tutorial must not come back.
        Do("click UI/Panels/Level Failed/Restart", "wait 0.1");
        Assert.Null(GameObject.Find("UI/FirstPlay/FirstPlayPan"));
    }

    [Fact]
    public void PlayingSpawnsSlicesScoresFillsAimsAndCleansUp()
    {
        StartGame();
        OnlyDesks();
        // Holds the knife down for 10 s on a desk-only track.
        Do("down", "wait 10", "up");

        int score = ScoreManager.Instance.Score;
        Assert.True(score > 0);
        Assert.Equal(score.ToString(), Text("UI/HUD/Score"));
        // Level 1 asks 30 of each aim's food.
        float filled = 0;
        // Multiplying each fill by 30 turns it back into a count of food; a fill of 0.2, for
        // example, is 6 pieces. The total must be a whole number of at least 1.
        foreach (float fill in AimFills()) filled += fill * 30;
        Assert.True(filled >= 1);
        Assert.Equal(System.Math.Round(filled), filled, 3);

        var objects = GameObject.Find("Objects").transform;
        // Cleanup must leave between 1 and 9 bodies, none more than 4.5 units behind the player.
        Assert.InRange(objects.childCount, 1, 9);
        for (int i = 0; i < objects.childCount; i++) Assert.True(objects.GetChild(i).position.z > PlayerPosition.z - 4.5f);
        Assert.Contains("[sound] hit", Log);
    }

    [Fact]
    public void ComboMultipliesSlicesUpToRageAndADeskResetsIt()
    {
        StartGame();
        LayFood();
        var anim = One<Player>().GetComponent<Animator>();
        Do("down");
        // 14 s of slicing on the laid food is expected to raise the combo to its top of 5 and
        // start rage.
        SliceAndCheckScore(14);
        Assert.Equal(5, ScoreManager.Instance.Combo);
        Assert.True(ScoreManager.Instance.Rage);
        Assert.Equal(1.2f, anim.GetFloat("Slicing Speed"));
        Assert.True(GameObject.Find("Player/Blur").GetComponent<SpriteRenderer>().enabled);

        var camera = GameObject.Find("Player/Main Camera").transform;
        var rest = camera.localPosition;
        // obstacles[0] is the desk that OnlyDesks keeps. Placed 1.2 units ahead, it is reached
        // within the 0.3 s wait while the knife is still down.
        PutAhead(One<Generator>().obstacles[0], 1.2f);
        Do("wait 0.3");
        Assert.Equal(1, ScoreManager.Instance.Combo);
        Assert.False(ScoreManager.Instance.Rage);
        Assert.Equal(0.8f, anim.GetFloat("Slicing Speed"));
        Assert.NotEqual(rest, camera.localPosition);
        // 0.6 s after release the camera must be back exactly at its resting position.
        Do("up", "wait 0.6");
        Assert.Equal(rest, camera.localPosition);
    }

    [Fact]
    public void ComboDrainsAStepEveryTwoSecondsAfterRelease()
    {
        StartGame();
        LayFood();
        // Builds combo 5 as in the test above. 2.1 s after release it is 4 and rage is off, and 2
        // s later it is 3.
        Do("down", "wait 14", "up", "wait 2.1");
        Assert.Equal(4, ScoreManager.Instance.Combo);
        Assert.False(ScoreManager.Instance.Rage);
        Do("wait 2");
        Assert.Equal(3, ScoreManager.Instance.Combo);
    }

    [Fact]
    public void ReachingTheAimsWinsAndTheNextLevelFollows()
    {
        StartGame();
        // Played as a player watching the track: the knife is held down and lifted over each
        // obstacle just ahead of it.
        bool down = false, rage = false;
        int combo = 1;
        // Plays at most 1500 steps of 0.1 s, which is 150 s of game time, and stops as soon as the
        // Win panel is raised.
        for (int step = 0; step < 1500 && PanelTrigger != "Win"; step++)
        {
            // Flips the knife only when its state is wrong: lifts it while an obstacle is ahead
            // and it is down, and presses it while none is ahead and it is up.
            if (ObstacleAhead() == down) Do((down = !down) ? "down" : "up");
            Do("wait 0.1");
            // Keeps the highest combo and whether rage was ever on, since both drop back before
            // the win.
            combo = System.Math.Max(combo, ScoreManager.Instance.Combo);
            rage |= ScoreManager.Instance.Rage;
        }
        Do("up");

        Assert.Equal(5, combo);
        Assert.True(rage);
        Assert.Equal("Win", PanelTrigger);
        Assert.True(LevelAim.Instance.Complete);
        // The finish line stops the player.
        Assert.Equal("Finish", One<Player>().GetComponent<Animator>().LastTrigger);
        float z = PlayerPosition.z;
        Do("wait 0.5");
        Assert.Equal(z, PlayerPosition.z);
        // 1520 is the starting 1500 diamonds plus the +20 shown on the panel.
        Assert.Equal(1520, Wallet.Diamond);
        Assert.Equal("+20", Text("UI/Panels/Level Complete/Diamonds"));
        Assert.Equal(ScoreManager.Instance.Score.ToString(), Text("UI/Panels/Level Complete/Score"));
        Assert.Null(GameObject.Find("UI/Panels/Level Complete/Red for Ad"));
        // The level already reads 2 on the win panel, before Next is clicked.
        Assert.Equal(2, ScoreManager.Instance.Level);

        Do("click UI/Panels/Level Complete/Next", "wait 0.1");
        Assert.Equal(2, PlayerPrefs.GetInt("level"));
        Assert.Equal("关卡 2", GameObject.Find("UI").transform.Find("HUD/Level").GetComponent<Text>().text);
        Assert.Equal(0, ScoreManager.Instance.Score);
    }

    [Fact]
    public void FKeyWinsAtOnce()
    {
        StartGame();
        // The finish clip shakes the camera for 0.2 s.
        var camera = GameObject.Find("Player/Main Camera").transform;
        var rest = camera.localPosition;
        Do("key F", "wait 0.1");
        Assert.NotEqual(rest, camera.localPosition);
        Do("wait 0.2");
        Assert.Equal(rest, camera.localPosition);
        Do("wait 1.3");
        Assert.Equal("Win", PanelTrigger);
        Assert.Equal("Finish", One<Player>().GetComponent<Animator>().LastTrigger);
        Assert.Equal(1520, Wallet.Diamond);
    }

    [Fact]
    public void MetalBreaksTheKnifeThenReviveByAdOrRestart()
    {
        StartGame();
        // obstacles[1] is placed 1.5 units ahead. The checks below expect it to swap the Whole
        // knife for a Broken one.
        PutAhead(One<Generator>().obstacles[1], 1.5f);
        Do("down", "wait 0.5", "up");
        const string knife = "Player/Knife Pos/Knife 1(Clone)/";
        Assert.NotNull(GameObject.Find(knife + "Broken(Clone)"));
        Assert.Null(GameObject.Find(knife + "Whole"));
        float stopped = PlayerPosition.z;
        Do("wait 1.6");
        // The position must stay the same over 1.6 s, which shows the run has stopped; by then the
        // Lost panel is up.
        Assert.Equal(stopped, PlayerPosition.z);
        Assert.Equal("Lost", PanelTrigger);

        // Revive is expected to restore the Whole knife and let the run go on past the point where
        // it stopped.
        Do("click UI/Panels/Level Failed/Revive", "wait 0.5");
        Assert.Equal("Revive", PanelTrigger);
        Assert.NotNull(GameObject.Find(knife + "Whole"));
        Assert.Null(GameObject.Find(knife + "Broken(Clone)"));
        Assert.True(PlayerPosition.z > stopped);

        Do("click UI/Panels/Level Failed/Restart", "wait 0.1");
        // GameManager.time starts at 1 in GameTest, so 2 means one restart was counted.
        Assert.Equal(2, GameManager.time);
        Assert.Equal(0, ScoreManager.Instance.Score);
        Assert.True(PlayerPosition.z < 1);
    }

    [Fact]
    public void LevelGoalGrowsTenALevelUpTo160()
    {
        // Level 1 asks 30, so level 3 gives 30 + 2 × 10 = 50. Level 15 would give 170, but the cap
        // holds it at 160.
        foreach (var (level, goal) in new[] { (3, 50), (15, 160) })
        {
            // NewProcess runs the setter before the Game scene loads, so the scene reads the new
            // level.
            NewProcess(() => PlayerPrefs.SetInt("level", level));
            LevelAim.Instance.AddPoints((SliceableData)Assets.Instance.UnlockedFood[0]);
            LevelAim.Instance.AddPoints((SliceableData)Assets.Instance.UnlockedFood[1]);
            // Each food credits one point to one aim at most.
            var fills = AimFills();
            // Each fill must be 0 or exactly one point, 1/goal, and at least one aim must have
            // taken a point.
            Assert.All(fills, fill => Assert.Contains(fill, new[] { 0f, 1f / goal }));
            Assert.Contains(1f / goal, fills);
            Assert.False(LevelAim.Instance.Complete);
        }
    }

    [Fact]
    public void SettingsPersistAcrossAQuit()
    {
        // Counts the log lines that start with the given text.
        int Count(string line) => Log.Split('\n').Count(l => l.StartsWith(line));
        StartGame();
        Do("down", "up");
        Assert.Equal(1, Count("KnifeDown"));
        Assert.Equal(1, Count("VibrateByTime"));
        // Turns off sound and haptics, then quits, which writes the prefs file that NewProcess
        // keeps.
        Do("click UI/Menu/Settings/Sounds", "click UI/Menu/Settings/Haptics", "quit");
        Assert.True(Engine.HasQuit);

        NewProcess();
        Assert.False(Find("UI/Menu/Settings/Sounds").GetComponent<Toggle>().isOn);
        Assert.False(Find("UI/Menu/Settings/Haptics").GetComponent<Toggle>().isOn);
        Assert.False(Settings.Instance.Haptic);
        Do("wait 0.1");
        Assert.False(Vibrate.vibrate);
        int sounds = Count("[sound]");
        // After the restart a knife press still logs KnifeDown, but it does not vibrate, and the
        // shop click plays no sound.
        Do("down", "up", "click UI/Knife Shop/Random");
        Assert.Equal(2, Count("KnifeDown"));
        Assert.Equal(1, Count("VibrateByTime"));
        Assert.Equal(sounds, Count("[sound]"));

        // Turning sound back on makes the same shop click play a sound again.
        Do("click UI/Menu/Settings/Sounds", "click UI/Knife Shop/Random");
        Assert.True(Count("[sound]") > sounds);
    }

    [Fact]
    public void EscapeQuitsAndSaves()
    {
        StartGame();
        Do("key Escape");
        Assert.True(Engine.HasQuit);
        // Quitting must have written the firstPlay key to prefs.txt in the test folder.
        Assert.Contains("firstPlay", File.ReadAllText(Path.Combine(Folder, "prefs.txt")));
    }

    [Fact]
    public void LevelThemeColoursTheLineAndTheFog()
    {
        StartGame();
        var gradient = One<LineRenderer>().colorGradient;
        Assert.NotNull(gradient);
        // The fog colour must equal the colour at the start of the line's gradient.
        Assert.Equal(gradient.Evaluate(0), RenderSettings.fogColor);
    }
}
