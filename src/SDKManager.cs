/*
 * Keeps one persistent SDKManager that other scripts reach through GetInstance to request ads or
 * quit. Awake renames the object, starts a coroutine that asks the Android bridge to load a banner
 * every 60 seconds, and marks the object to survive scene loads. Update runs the banner refresh
 * when both banner flags are set. When UpdateToQuit is enabled, it also turns the Escape key into
 * a quit. The two AD_Data fields hold serialized lists of ad ID entries.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public enum SDKType
{
    AD,
    NOAD
}

public enum AdType
{
    BANNER = 1,
    INTERSTITIAL = 2,
    REWARD_ADVIDEO = 3
}

[System.Serializable]
public class AD_Data
{
    [SerializeField]
    public List<AD_Item> m_Data;
    AD_Data() {
        m_Data = new List<AD_Item>();
    }
}
[System.Serializable]
public class AD_Item
{
    /// <summary>
    /// The constructor sizes this array to four entries; serialized data replaces it when present.
    /// </summary>
    public string[] ADID;
    public string OPENID;
    AD_Item()
    {
        ADID = new string[4];
    }
}
public class SDKManager : MonoBehaviour
{
    /// <summary>
    /// Set only by GetInstance, so it stays null until the first call.
    /// </summary>
    static SDKManager instance;

    /// <summary>
    /// SDK的类型
    /// </summary>
    [SerializeField]
    public SDKType m_SDKType;
    //退出时是否自动更新
    [SerializeField]
    bool UpdateToQuit;
    [SerializeField]
    float UpdateShowBannerTime;

    [SerializeField]
    private float m_time;
    //是否自动更新Banner（前提 是开始条件判断时将协程开启  showBanner()）
    [SerializeField]
    bool IsUpdateShowBanner;

    /// <summary>
    /// Static, so switching banners off here stops the refresh for the whole app, across scene
    /// loads.
    /// </summary>
    public static bool bShowBanner = true;
    static bool Hide = false;

    public static string type;

    [SerializeField]
    private AD_Data Multiple_ADdata;//多id
    [SerializeField]
    private AD_Data Multiple_ADdata2;//回退多id

    static bool cps = false;
    private bool show_flag;

    public static SDKManager GetInstance()
    {
        // Looks up an existing scene instance first, then builds a new GameObject, so callers get
        // a non-null result even when none was placed in the scene.
        if (instance == null) instance = FindObjectOfType<SDKManager>();
        if (instance == null) instance = new GameObject("SDKManager").AddComponent<SDKManager>();
        return instance;
    }

    void Awake()
    {
        this.name = "SDKManager";

        // The banner loop starts once here. Each pass schedules the next, so it keeps running
        // while this object stays active.
        StartCoroutine(showBanner());
        DontDestroyOnLoad(gameObject);

        // Hide becomes true when the SDK type is NOAD or the platform is not Android; either check
        // alone is enough.
        if (m_SDKType != SDKType.AD)
        {
            Hide = true;
        }

        if (Application.platform != RuntimePlatform.Android)
        {
            Hide = true;
        }

        m_time = UpdateShowBannerTime;
    }


    // Update is called once per frame
    void Update()
    {
        // UpdateShowBanner runs only while the static bShowBanner and the serialized
        // IsUpdateShowBanner are both true.
        if (bShowBanner && IsUpdateShowBanner)
        {
            UpdateShowBanner();
        }

        if (!UpdateToQuit)
        {
            return;
        }
        // Escape maps to the Android back button, so with UpdateToQuit on, a back press leaves the
        // app.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Quit_UnityByType();
        }
    }
    void Start()
    {
    }

    public string GetChanel()
    {
        return "";
    }

    /// <summary>
    /// 插屏是否关闭 bool返回false代表正常开启了插屏，true代表成功关闭了，什么都没做
    /// </summary>
    /// <param name="param"></param>
    /// <returns></returns>
    public bool InterstitialAdHide(int param)
    {
        Debug.Log("dev--SDKManager--InterstitialAdHide：");
        return true;
    }

    public bool InterstitialAdHide2(string adId, int param)
    {
        Debug.Log("dev--SDKManager--InterstitialAdHide2：");
        return true;
    }

    /// <summary>
    /// 大图广告是否关闭 bool返回false代表正常开启了插屏，true代表成功关闭了，什么都没做
    /// </summary>
    /// <param name="param"></param>
    /// <returns></returns>
    public bool isNativeInterstitialAdHide(int param) {

        Debug.Log("dev--SDKManager--isNativeInterstitialAdHide：");
        return true;
    }

    public bool isNativeInterstitialAdHide2(string adId, int param) {
        Debug.Log("dev--SDKManager--isNativeInterstitialAdHide2：");
        return true;
    }

    /// <summary>
    /// 视频广告是否关闭 bool返回false代表正常开启了插屏，true代表成功关闭了，什么都没做
    /// </summary>
    /// <param name="param"></param>
    /// <returns></returns>
    public bool isRewardHide(int param) {
        Debug.Log("dev--SDKManager--isRewardHide：");
        return true;
    }

    void UInitInterstitialAd(string adId,
                  string openId,
                  int param,
                  int limit
        )
    {

    }
    void UInitInterstitialAd2(string adId,
                 string openId,
                 int param,
                 int limit)
    {
    }

    void UInitNativeInterstitialAd(string adId,
                    string openId,
                    int param,
                    int limit)
    {
    }
    void UInitNativeInterstitialAd2(string adId,
                    string openId,
                    int param,
                    int limit)
    {
    }

    void UInitMultipleNativeInterstitialAd(string[] adId,
                           string openId,
                           int param,
                           int limit)
    {
    }
    void initInterstitialAd2_Over(string adId)
    {
    }

    void UInitFullScreenVideo(string adId,
                    string openId,
                    int param,
                    int limit)
    {
        Debug.Log("dev--SDKManager--UInitFullScreenVideo：");
    }

    void UInitReward(string adId,
                 string openId,
                 int param,
                 int limit)
    {
    }
    //需要开启（在这里是安卓手机在这里就开启了） banner
    void UInitBanner(string adId,
                    string openId,
                    int gravity,
                    int limit)
    {
    }
    void UInitNativeTempletBanner(string adId,
                    string openId,
                    int gravity,
                    int limit)
    {
    }
    void UInitNativeBanner(string adId,
                string openId,
                int gravity,
                int limit)
    {
    }

    void UJump2Market()
    {
    }

    void UCloseBanner()
    {
    }

    void UCloseNativeBanner()
    {
    }

    void ShowinitInterstitialAd(AdType AD_TYPE, int Parm, string ADID = "")
    {
        Debug.Log("dev--SDKManager--ShowinitInterstitialAd");
    }

    /// <summary>
    /// Constant arguments such as (int)AdType.INTERSTITIAL convert to ushort implicitly because
    /// their value fits. This body only logs the type.
    /// </summary>
    public void AdShowRequest_Unity(ushort Type, int ID = 0, string AD_ID = "")
    {
        Debug.Log("dev--SDKManager--AdShowRequest_Unity：" + Type);
    }
    
    private void SwitchAdID(int ID, string AD_ID = "")
    {
    }
    void showToast(string msg)
    {
        Debug.Log("dev--SDKManager--showToast：" + msg);
    }

    /// <summary>
    /// 开屏广告
    /// </summary>
    public void UShowSplashAd() {
    }

    public IEnumerator ShowBanner(float time = 1.5f)
    {
        yield break;
    }

    public void UpdateShowBanner()
    {
    }

    public void BannerController(bool controll)
    {
    }

    public void Quit_Unity()
    {
        Debug.Log("dev--SDKManager--Quit_Unity");
    }

    public void Quit_UnityByType()//退出
    {
        // Off Android there is no Java bridge, so the app quits directly. On Android, the bridge's
        // exit call receives the current activity.
        if (Application.platform != RuntimePlatform.Android)
        {
            Application.Quit();
            return;
        }
        using (AndroidJavaClass jc = new AndroidJavaClass("org.roid.sharp.ILBridge"))
        {
            jc.CallStatic("exit", (new AndroidJavaClass("com.unity3d.player.UnityPlayer")).GetStatic<AndroidJavaObject>("currentActivity"));
        }
    }

    void onAdReady(object obj) {
    }
    void onAdClose(object obj) {
    }
    void onAdShow(object obj) {
    }
    void onAdFailed(object obj) {
    }
    void onAdClick(object obj) {
    }
    void onShowMsg(object obj) {
        Debug.Log("dev--SDKManager--onShowMsg：" + obj);
    }



    /// <summary>
    /// Each pass asks the bridge to load a banner, waits 60 seconds, then starts a fresh copy of
    /// itself and ends. The using block disposes the class handle once the wait is over.
    /// </summary>
    IEnumerator showBanner()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("org.roid.sharp.ILBridge"))
        {
            jc.CallStatic("mediaLoadBanner");
            yield return new WaitForSeconds(60F);
            StartCoroutine(showBanner());
        }
    }

}
