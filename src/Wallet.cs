/*
 * Holds the player's money as a double and diamonds as an int, and updates two UI texts for each
 * on every get and set. Money is clamped to 0 to 1e19, and both values are saved to PlayerPrefs on
 * every set and again in OnDestroy. Awake loads the saved values, with defaults of 500000 money
 * and 1500 diamonds.
 */
using UnityEngine;
using UnityEngine.UI;


public class Wallet : Singleton<Wallet>
{
    [SerializeField]
    private Text moneyText;
    [SerializeField]
    private Text moneyText2;
    [SerializeField]
    private Text diamondText;
    [SerializeField]
    private Text diamondText2;

    private double money;
    private int diamond;
    public double Money
    {
        get
        {
            // The getter also clamps and redraws both texts, so even reading Money has side
            // effects.
            if (money >= 1e+19)
            {
                money = 1e+19;
            }
            if(money < 0)
            {
                money = 0;
            }
            ShopDataManager.CoinTxT(money, moneyText);
            ShopDataManager.CoinTxT(money, moneyText2);

            return money;
        }
        set
        {
            money = value;
            if (money >= 1e+19)
            {
                money = 1e+19;
            }
            if (money < 0)
            {
                money = 0;
            }
            ShopDataManager.CoinTxT(money, moneyText);
            ShopDataManager.CoinTxT(money, moneyText2);
            // Stored as a string, since PlayerPrefs has no setter for doubles.
            PlayerPrefs.SetString("money", money.ToString());


        }
    }


    /// <summary>
    /// Unlike Money, diamonds are not clamped, so the value can go negative.
    /// </summary>
    public int Diamond
    {
        get
        {
            diamondText.text = diamond.ToString();
            diamondText2.text = diamond.ToString();
            return diamond;
        }
        set
        {
            diamond = value;
            diamondText.text = diamond.ToString();
            diamondText2.text = diamond.ToString();
            PlayerPrefs.SetInt("diamond", diamond);
        }
    }

    /// <summary>
    /// Checks and charges in one step: with 300 money, a cost of 200 returns true and leaves 100,
    /// while a cost of 400 plays the refusal sound and changes nothing.
    /// </summary>
    public bool CanBuy(int cost)
    {
        if (cost <= Money)
        {

            Money -= cost;
            return true;
        }
        else
        {
            Singleton<SoundManager>.Instance.PlayNotEnoughtMoney();
            return false;
        }
    }


    protected override void Awake()
    {
        base.Awake();
        // The stored string is parsed back to a double.
        Money = double.Parse(PlayerPrefs.GetString("money", "500000"));

        Diamond = PlayerPrefs.GetInt("diamond", 1500);

        int sdk_type = (int)FindObjectOfType<SDKManager>().m_SDKType;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        PlayerPrefs.SetString("money", Money.ToString());
        PlayerPrefs.SetInt("diamond", Diamond);
    }

    public void ClaimMoney(int value, int mul = 1)
    {
        
        // Adds value times mul, so 50 with mul 3 adds 150; the setter then clamps the total and
        // saves it.
        Money += value * mul;
    }

    public void ClaimDiamond(int value, int mul = 1)
    {
        Diamond += value * mul;
    }

}
