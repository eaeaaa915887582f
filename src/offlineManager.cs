/*
 * Pays out coins earned while the game was away. The timestamp under offlineRewardKey is saved on
 * collect, on losing focus and on destroy. On Awake and on regaining focus, the elapsed seconds
 * become a capped reward that is held in the static reward field and shown on CurPanel. Collect
 * adds that reward times a multiplier to the wallet and restarts the timer. Awake also registers
 * this object with an Android purchase helper so that reported purchases reach PurchaseSuccess.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class offlineManager : MonoBehaviour
{
    [SerializeField]
    private SytheticManager sytheticManager;

    public Text offTxt;
    public Button collect, collectx2;
    public GameObject CurPanel;
    bool ad_show_flag;

    /// <summary>
    /// This field is static, so the last computed amount waits for Collect until the next
    /// computation overwrites it.
    /// </summary>
    public static long reward;


    void Awake()
    {
        TimeCount.OnTimeInit("offlineRewardKey");
        this.offLineManager();

    }

    private void Start()
    {
        collect.onClick.AddListener(() => Collect(1));
        collectx2.onClick.AddListener(() => {
            FindObjectOfType<ButtonAD>().OnClick((int)ClickType.T4);
        });

    }

    private void OnDestroy()
    {
        TimeCount.TimeSave("offlineRewardKey");
    }

    public void Collect(int value)
    {
             GGManager.showAD(4);

        //离线收益转入到钱里面
        CurPanel.gameObject.SetActive(false);

        // The plain button passes multiplier 1, so a reward of 960 adds 960 coins.
        Singleton<Wallet>.Instance.Money += value * reward;

        //出来以后标记
        TimeCount.TimeSave("offlineRewardKey");

            
        

    }

    private void offLineManager()
    {


        Debug.LogError("offLineManager 补单---");
        // Tells the Java helper which object and which method to message, then asks it to add
        // purchases. AndroidJavaClass works only in the Android player.
        using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("org.roid.purchase.PurchaseHelper"))
        {
            androidJavaClass.SetStatic<string>("purchaseObject", gameObject.name);
            androidJavaClass.SetStatic<string>("purchaseFunction", "PurchaseSuccess");

            androidJavaClass.CallStatic("addPurchase");
        }




        // Hole data is gathered before getholeItemReward is read for the income per period.
        sytheticManager.gethole_Items();
        if (TimeCount.OnTimeCount("offlineRewardKey", 60f).success)
        {

            long secgap = TimeCount.OnTimeCount("offlineRewardKey", 60f).time;

            // The elapsed seconds are divided by the default period and kept as a whole count by
            // the long cast. That count is multiplied by the income per period and then cut to 80
            // percent. For example, 600 s with period 5 and income 10 gives 120 * 10 = 1200, then
            // 960.
            ItemData itemData = new ItemData(1);


            //使用秒
            reward = ((long)(secgap / itemData.timeCreatRewardDefaut)) * sytheticManager.getholeItemReward()*80/100;



            print("时间" + secgap + "单位收益" + sytheticManager.getholeItemReward() + "总收益" + reward);

            if (reward > 0)
            {
                // The amount is capped at 50000000 before it is shown.
                if (reward > 50000000)
                {
                    reward = 50000000;
                }
                CurPanel.gameObject.SetActive(true);
            }
            else
            {
                if (reward < 0)
                {
                    if (reward > 50000000)
                    {
                        reward = 50000000;
                    }
                    CurPanel.gameObject.SetActive(true);
                }
                else
                {
                    // A zero reward keeps the panel hidden.
                    CurPanel.gameObject.SetActive(false);

                }

            }
            ShopDataManager.CoinTxT(reward, offTxt);

        }
        else
        {
            // When the count does not succeed, the panel stays hidden and the timer restarts from
            // now.
            CurPanel.gameObject.SetActive(false);
            TimeCount.TimeSave("offlineRewardKey");
        }
    }


    private void OnApplicationFocus(bool focus)
    {
        if (!focus)
        {
            // Losing focus saves the time, so the away period is counted on return.
            CurPanel.gameObject.SetActive(false);
            TimeCount.TimeSave("offlineRewardKey");
        }
        else
        {
            Debug.LogError("MYLOG---" + focus.ToString());
            sytheticManager.gethole_Items();
            if (TimeCount.OnTimeCount("offlineRewardKey", 60f).success)
            {
                long secgap = TimeCount.OnTimeCount("offlineRewardKey", 60f).time;

                // Uses the same formula and cap as Awake. Here any non-zero amount shows the
                // panel.
                ItemData itemData = new ItemData(1);


                //使用秒
                reward = ((long)(secgap / itemData.timeCreatRewardDefaut) * sytheticManager.getholeItemReward()) * 80 / 100;
                if (reward > 50000000)
                {
                    reward = 50000000;
                }


                ShopDataManager.CoinTxT(reward, offTxt);
                print("时间" + secgap + "单位收益" + sytheticManager.getholeItemReward() + "总收益" + reward);

                if (reward != 0)
                {
                    CurPanel.gameObject.SetActive(true);
                }
                else
                {
                    CurPanel.gameObject.SetActive(false);

                }

            }
            else
            {
                CurPanel.gameObject.SetActive(false);
                TimeCount.TimeSave("offlineRewardKey");
            }
        }

    }

    private void cm()
    {
        Collect(1);
    }


    /// <summary>
    /// Each reported purchase grants 500 diamonds; the id is only logged.
    /// </summary>
    private void PurchaseSuccess(string id)
    {
        Debug.Log("offLineManager: PurchaseSuccess" + id);

        Singleton<Wallet>.Instance.ClaimDiamond(500, 1);
    }


}
