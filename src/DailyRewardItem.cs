/*
 * Shows one day's cell in the daily reward row. Start writes the day label and the reward count.
 * The two property setters switch the claimable and claimed images on and off. Because
 * DailyRewardManager sets DailyState before Already, Already has the last say over the claimable
 * image.
 */
using UnityEngine;
using UnityEngine.UI;

public enum DailyState
{
    ALREADY,
    CUR,
    CANNOT
}
public class DailyRewardItem : MonoBehaviour
{
    public int CurDay;
    [SerializeField]
    private DailyState dailyState;
    [SerializeField]
    private bool already;

    public Text title;
    public Text rewardTxt;
    public int rewardNumb;

    public Image canGet;
    public Image hasGet;

    /// <summary>
    /// CUR is the only state that turns the claimable image on. CANNOT also clears Already, which
    /// hides the claimed image.
    /// </summary>
    public DailyState DailyState {
        get
        {
            return dailyState;
        }
        set
        {
            dailyState = value;
            switch (dailyState)
            {
                case DailyState.ALREADY:
                    canGet.gameObject.SetActive(false);
                    break;
                case DailyState.CUR:
                    canGet.gameObject.SetActive(true);
                    break;
                case DailyState.CANNOT:
                    Already = false;
                    canGet.gameObject.SetActive(false);
                    break;
            }
        }
    }

    /// <summary>
    /// True hides the claimable image and shows the claimed one. False hides only the claimed
    /// image, so the claimable image stays as DailyState left it.
    /// </summary>
    public bool Already { get
        {
            return already;
        }
        set
        {
            already = value;
            if (already)
            {
                canGet.gameObject.SetActive(false);
                hasGet.gameObject.SetActive(true);
            } else
            {
                hasGet.gameObject.SetActive(false);
            }
        } 
    }

    // Start is called before the first frame update
    void Start()
    {
        // The labels are written once at start, so later changes to CurDay or rewardNumb do not
        // reach the text.
        title.text ="第" + CurDay + "天";
        rewardTxt.text = "x " + rewardNumb;
    }
}
