/*
 * Runs the daily sign-in row. On start it checks whether a new day has begun, advances the stored
 * day, then paints every DailyRewardItem from the stored day and the claimed flag. Both values
 * live in PlayerPrefs, so each property read goes back to storage. Claim marks today's item, pays
 * diamonds and saves the claim time that the next start compares against. The ad button hands the
 * work to ButtonAD instead.
 */
using UnityEngine;
using UnityEngine.UI;
public class DailyRewardManager : MonoBehaviour
{
    bool ad_show_flag = true;

    [SerializeField]
    private DailyRewardItem[] dailyRewardItems;
    private const string DailytimeKey = "DailytimeKey";

    [SerializeField]
    private Button Claim;

    [SerializeField]
    private Button ClaimByAD;
    /// <summary>
    /// This is the one-based day in the cycle. The first read stores 1 when the key is missing.
    /// </summary>
    public int curDay {
        get {
            if (!PlayerPrefs.HasKey(keyDay))
            {
                PlayerPrefs.SetInt(keyDay, 1);
            }
            return PlayerPrefs.GetInt(keyDay, 1);
        }
        set
        {
            PlayerPrefs.SetInt(keyDay, value);
        }
    }

    /// <summary>
    /// Works as a flag: it is 1 once today's reward is taken and 0 after a day rollover. The first
    /// read stores 0.
    /// </summary>
    public int claimedDay
    {
        get
        {
            if (!PlayerPrefs.HasKey(KeyClaimed))
            {
                PlayerPrefs.SetInt(KeyClaimed, 0);
            }
            return PlayerPrefs.GetInt(KeyClaimed, 0);
        }
        set
        {
            PlayerPrefs.SetInt(KeyClaimed, value);
        }
    }

    private const string keyDay = "DailyRewardKey";
    private const string KeyClaimed = "ClaimedKey";

    /// <summary>
    /// Items before Day are shown claimed, the item at Day is current, and later ones are locked.
    /// For Day 3, items 0 and 1 are claimed, item 2 is current and items 3 onward are locked. Both
    /// buttons follow the current item's already flag.
    /// </summary>
    private void InitValue(int Day, bool already)
    {
        for (int i = 0; i < dailyRewardItems.Length; i++)
        {
            //根据天数显示
            if (i + 1 < Day)
            {
                dailyRewardItems[i].DailyState = DailyState.ALREADY;
                dailyRewardItems[i].Already = true;
            }
            else if (i + 1 == Day)
            {
                dailyRewardItems[i].DailyState = DailyState.CUR;
                dailyRewardItems[i].Already = already;

                if (already)
                {
                    Claim.interactable = false;
                    ClaimByAD.interactable = false;
                }
                else
                {
                    Claim.interactable = true;
                    ClaimByAD.interactable = true;
                }

            }
            else
            {
                dailyRewardItems[i].DailyState = DailyState.CANNOT;
                dailyRewardItems[i].Already = false;
            }
        }
    }

    //设置下一晚和领取状态
    private void SetValue(int Day, DailyState state, bool already)
    {
        // Day is one-based, so item Day-1 is updated. claimedDay is set to 1 whatever the day,
        // which marks today as taken.
        dailyRewardItems[Day - 1].DailyState = state;
        dailyRewardItems[Day - 1].Already = already;
        claimedDay = 1;
    }

    //< summary>
    // 每日签到领取奖励
    // </summary>
    public void OnClickClaimed(int mul, bool isAD = false)
    {
        //广告增益
        if (isAD)
        {
            // With isAD set, only the ad handler is called here. The item, the buttons and the
            // saved claim time are left as they were in this branch.
            FindObjectOfType<ButtonAD>().OnClick((int)ClickType.T5);
        }
        else
        {
            GGManager.Log("DailyRewardManager OnClickClaimed");
            SetValue(curDay, DailyState.ALREADY, true);
            // The reward is the current item's rewardNumb times mul. For example, rewardNumb 50
            // with mul 1 pays 50 diamonds.
            Singleton<Wallet>.Instance.ClaimDiamond(dailyRewardItems[curDay - 1].rewardNumb * mul, 1);
        
        Claim.interactable = false;
        ClaimByAD.interactable = false;
        // IsTheNextDay measures against this saved time on the next start.
        TimeCount.TimeSave(DailytimeKey);
        }
    }

    private void Awake()
    {
        // Plain Claim pays the base reward. The ad button passes mul 2 and takes the ad path.
        Claim.onClick.AddListener(() => {
            OnClickClaimed(1);
        });
        ClaimByAD.onClick.AddListener(() => {
            OnClickClaimed(2, true);
        });

        Debug.Log("MyLog: DailyRewardManager-Awake");
        ClaimByAD.gameObject.SetActive(ad_show_flag);

    }
    // Start is called before the first frame update
    void Start()
    {
       

        //点击的下一天
        if (IsTheNextDay())
        {
            // The rollover runs before painting so the new day shows as current and unclaimed. Day
            // 7 wraps back to 1, and any other day steps up by one.
            claimedDay = 0;
            if (curDay == 7)
            {
                curDay = 1;
            }
            else
            {
                curDay++;
            }            
        }
        InitValue(curDay, claimedDay == 1);        
    }



    private bool IsTheNextDay()
    {
        // Checks the time elapsed on DailytimeKey against 24*60*60 seconds and treats success as a
        // new day.
        TimeCount.OnTimeInit(DailytimeKey);
        return TimeCount.OnTimeCount(DailytimeKey, 24*60*60).success;
    }
}
