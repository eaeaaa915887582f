/*
 * Requests an interstitial ad, with m_ADIndex as the request ID, at the one lifecycle event chosen
 * by m_type. With UPDATE it repeats the request every m_ADTime seconds.
 */
using UnityEngine;

public enum LifeType
{
    AWAKE,
    ONENABLE,
    START,
    UPDATE,
    ONDISABLE,
    ONDESTROY
}

public class LifeShowAD : MonoBehaviour
{
    [SerializeField] public LifeType m_type;
    [SerializeField] public float m_ADTime;
    [SerializeField] public int m_ADIndex;

    private float CountTime;

    void Awake()
    {
        // The countdown starts full, so with m_ADTime 30 the first UPDATE request comes 30 seconds
        // in, then one every 30 seconds after that.
        CountTime = m_ADTime;
        if (m_type == LifeType.AWAKE)
        {
            SDKManager.GetInstance().AdShowRequest_Unity((int)AdType.INTERSTITIAL, m_ADIndex);
        }
    }
    void OnEnable()
    {
        // OnEnable runs on every re-enable, so ONENABLE can request more than once per object.
        if (m_type == LifeType.ONENABLE)
        {
            SDKManager.GetInstance().AdShowRequest_Unity((int)AdType.INTERSTITIAL, m_ADIndex);
        }
    }
    void Start()
    {
        if (m_type == LifeType.START)
        {
            SDKManager.GetInstance().AdShowRequest_Unity((int)AdType.INTERSTITIAL, m_ADIndex);
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (m_type != LifeType.UPDATE)
        {
            return;
        }
        CountTime -= Time.deltaTime;
        if (CountTime <= 0)
        {
            SDKManager.GetInstance().AdShowRequest_Unity((int)AdType.INTERSTITIAL, m_ADIndex);
            // Resetting to m_ADTime rather than adding it drops the frame's overshoot. With
            // m_ADTime at 0 or less, the request is made every frame.
            CountTime = m_ADTime;
        }
    }
    void OnDisable()
    {
        if (m_type == LifeType.ONDISABLE)
        {
            SDKManager.GetInstance().AdShowRequest_Unity((int)AdType.INTERSTITIAL, m_ADIndex);
        }
    }
    void OnDestroy()
    {
        if (m_type == LifeType.ONDESTROY)
        {
            SDKManager.GetInstance().AdShowRequest_Unity((int)AdType.INTERSTITIAL, m_ADIndex);
        }
    }
}
