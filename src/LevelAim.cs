/*
 * Sets the level's slicing targets: three holders, each given a random unlocked food and a shared
 * goal. Each slice adds one point to the first matching holder that is ready, and Complete turns
 * true once every holder reaches the goal.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelAim : Singleton<LevelAim> {
    [SerializeField] Transform aimHolderPanel;
    [SerializeField] GameObject aimHolderPrefab;

    public int aimBase = 10;
    int goal;

    List<AimHolder> aimHolders = new List<AimHolder>();
    public bool Complete {
        get {
            foreach (var ah in aimHolders) {
                if (ah.Points < goal)
                    return false;
            }

            return true;
        }
    }

    protected override void Awake () {
        base.Awake();
	}

    // Use this for initialization
    void Start () {
        // The goal grows with the level and is held between 20 and 160; with aimBase 10, level 3
        // gives 50, and level 15 gives 170, which caps at 160.
        goal = Mathf.Clamp(aimBase * ScoreManager.Instance.Level + 20, 20, 160);

        for (int i = 0; i< 3; i++) {
            var ah = Instantiate(aimHolderPrefab, aimHolderPanel).GetComponent<AimHolder>();
            ah.SetAimData((SliceableData)Assets.Instance.UnlockedFood[Random.Range(0, Assets.Instance.UnlockedFood.Count)], goal);
            aimHolders.Add(ah);
        }
	}

    public void AddPoints(SliceableData sliceableData) {
        foreach (var i in aimHolders) {
            if (i.MatchAndReady(sliceableData)) {
                i.Points += 1;
                break;
            }
        }
    }
}
