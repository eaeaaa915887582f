using UnityEngine;
using UnityEngine.UI;

public class AimHolder : MonoBehaviour {

    [SerializeField] Image fill;
    [SerializeField] Animator anim;
    [SerializeField] Image icon;

    int fillGoal, points;
    SliceableData sliceableData;

    public bool IsFull { get { return points >= fillGoal; } }

    public bool MatchAndReady(SliceableData sliceableData) {
        return (sliceableData == this.sliceableData && points < fillGoal);
    }

    public int Points {
        get { return points; }

        set {
            points = value;
            fill.fillAmount = (float)points / (float)fillGoal;

            if (points >= fillGoal) {
                anim.SetBool("Complete", true);
            }
        }
    }

    /// <summary>
    /// set the target and the goal
    /// </summary>
    /// <param name="sliceableData">target Item</param>
    /// <param name="goal">number of food items to collect of target type</param>
    public void SetAimData(SliceableData sliceableData, int goal) {
        fillGoal = goal;
        this.sliceableData = sliceableData;

        Points = 0;
        icon.sprite = sliceableData.Icon;
    }
}
