using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A knife in a hole of the merge shop: its level, its hole, and the coins it earns while it
/// sits there.
/// </summary>
public class Sythetic_Item : MonoBehaviour, IDragHandler, IEndDragHandler
{
    public int m_Index;
    //所在的孔
    public Transform parent;

    private float countTime;
    private ItemData itemData;

    void Awake()
    {
        parent = transform.parent;
    }

    void Update()
    {
        //每个周期产出金币
        countTime += Time.deltaTime;
        if (countTime >= itemData.timeCreatRewardDefaut)
        {
            countTime = 0;
            ShopDataManager.GetInstance().CurCoins += itemData.timeReward;
        }
    }

    public void OnIndexChange()
    {
        itemData = new ItemData(m_Index);
        GetComponent<Image>().sprite = FindObjectOfType<KnifeShopManager>().skins[m_Index - 1].Icon;
    }

    public void OnIndexChange(int value)
    {
        m_Index = value;
        OnIndexChange();
    }

    public void OnDrag(PointerEventData eventData)
    {
        transform.position = eventData.position;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        //回到孔上
        transform.localPosition = Vector3.zero;
    }
}
