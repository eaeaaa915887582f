/*
 * Starts a rewarded video when a UI button is clicked, and grants that button's reward when
 * CallBack is invoked. OnClick stores the chosen ClickType in a static field, asks SDKManager for
 * a rewarded ad and registers CallBack with the Android bridge. CallBack later reads the stored
 * type to pick the reward.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System;

public enum ClickType
{
    Null,
    T1,
    T2,
    T3,
    T4,
    T5,
    T6,
    T7,
    T8,
    T9,
    VideoAD
}

public class ButtonAD : MonoBehaviour
{
    /// <summary>
    /// Static, so every ButtonAD shares it: if two buttons are clicked before a callback arrives,
    /// the later click decides the reward.
    /// </summary>
    public static ClickType m_Type;
    bool show_flag = true;
    public void OnClick(int value)
    {
        // The int maps by position: 0 is Null, 1 to 9 are T1 to T9 and 10 is VideoAD. A value
        // outside that range matches no case in CallBack.
        m_Type = (ClickType)value;
        SDKManager.GetInstance().AdShowRequest_Unity((int)AdType.REWARD_ADVIDEO, 101);
        Debug.Log("MyLog: ButtonAD_OnClick value: " + value + " m_SDKType: " + FindObjectOfType<SDKManager>().m_SDKType + " AD " + SDKType.AD + "show_flag" + show_flag);
        using (AndroidJavaClass jc = new AndroidJavaClass("org.roid.sharp.ILBridge"))
        {
            // Hands the bridge this GameObject's name and the string "CallBack", so renaming
            // either the object or the method below breaks the link between them.
            jc.CallStatic("setVideoCompleteCallback", name, "CallBack", "");
        }
        using (AndroidJavaClass jc = new AndroidJavaClass("org.roid.sharp.ILBridge"))
        {
            jc.CallStatic("mediaLoadVideo");
        }
    }
    public void CallBack()
    {
        Debug.Log("MyLog: ButtonAD_CallBack");
        switch (m_Type)
        {
            case ClickType.Null:
                break;
            case ClickType.T1:
                Debug.Log("MyLog: +300");
                Singleton<Wallet>.Instance.Diamond += 300;
                break;
            case ClickType.T2:
                Debug.Log("MyLog: ClaimDiamond");
                Singleton<Wallet>.Instance.ClaimDiamond(20, 1);
                break;
            case ClickType.T3:
                Debug.Log("MyLog: curClickIndex");
                FindObjectOfType<SytheticManager>().BuyItem(SaleItem.curClickIndex, true);
                break;
            case ClickType.T4:
                Debug.Log("MyLog: 2");
                FindObjectOfType<offlineManager>().Collect(2);
                break;
            case ClickType.T5:
                Debug.Log("MyLog: OnClickClaimed");
                FindObjectOfType<DailyRewardManager>().OnClickClaimed(2, false);
                break;
            case ClickType.T6:
                Debug.Log("MyLog: RedBtn");
                // Random.Range with ints excludes the upper bound, so the award is 100 to 2000
                // inclusive.
                Singleton<Wallet>.Instance.Diamond += UnityEngine.Random.Range(100, 2001);
                FindObjectOfType<UIGameplay>().RedBtn.transform.parent.gameObject.SetActive(false);
                break;
            case ClickType.T7:
                GameManager.Instance.CompleteMethod2(true, "ButtonAD");
                break;
            case ClickType.T8:
                GameManager.Instance.CompleteMethod(true, "ButtonAD");
                break;
            case ClickType.T9:
                break;
        }
    }
}
