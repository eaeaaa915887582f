using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The merge shop's data: the best knife level, the knife the player holds, and the wallet's
/// coins and diamonds under the names the shop uses.
/// </summary>
public class ShopDataManager : MonoBehaviour
{
    static ShopDataManager instance;

    //数字的单位，每级1000倍
    static readonly string[] units = { "", "K", "M", "B", "T", "Qa", "Qi" };

    public static ShopDataManager GetInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// 合成到的最大等级
    /// </summary>
    public int CurMaxLevel
    {
        get { return PlayerPrefs.GetInt("CurMaxLevel", 1); }
        set { PlayerPrefs.SetInt("CurMaxLevel", value); }
    }

    /// <summary>
    /// 玩家手中刀的等级，1到36
    /// </summary>
    public int CurSelect
    {
        get { return PlayerPrefs.GetInt("CurSelect", 1); }
        set { PlayerPrefs.SetInt("CurSelect", value); }
    }

    // The same coins and diamonds as the Wallet's.
    public double CurCoins
    {
        get { return Singleton<Wallet>.Instance.Money; }
        set { Singleton<Wallet>.Instance.Money = value; }
    }

    public int CurDio
    {
        get { return Singleton<Wallet>.Instance.Diamond; }
        set { Singleton<Wallet>.Instance.Diamond = value; }
    }

    /// <summary>
    /// Puts knife CurSelect on the player, through the Knife shop's CreateKnife.
    /// </summary>
    public void changeKnife()
    {
        FindObjectOfType<KnifeShopManager>().CreateKnife();
    }

    /// <summary>
    /// Writes the amount with a suffix per thousand, e.g. 950 as "950", 1500 as "1.5K" and
    /// 2500000 as "2.5M".
    /// </summary>
    public static void CoinTxT(double value, Text text)
    {
        int unit = 0;
        while (value >= 1000 && unit < units.Length - 1)
        {
            value /= 1000;
            unit++;
        }
        text.text = value.ToString("0.#") + units[unit];
    }
}
