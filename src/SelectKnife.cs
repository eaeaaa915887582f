using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The merge shop's preview of the best knife.
/// </summary>
public class SelectKnife : MonoBehaviour
{
    private int curPre;
    public int curPreView
    {
        get { return curPre; }
        set
        {
            curPre = value;
            GetComponent<Image>().sprite = FindObjectOfType<KnifeShopManager>().skins[value - 1].Icon;
        }
    }

    void Start()
    {
        curPreView = ShopDataManager.GetInstance().CurMaxLevel;
    }
}
