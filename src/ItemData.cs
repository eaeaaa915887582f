/// <summary>
/// Prices and income of a merge-shop knife; each level doubles both.
/// </summary>
public class ItemData
{
    public double buyCoins;
    public double saleCoins;
    public double buyDio;
    //每个周期产出的金币
    public double timeReward;
    //产出周期（秒）
    public float timeCreatRewardDefaut = 5f;

    public ItemData(int level)
    {
        buyCoins = 100 * System.Math.Pow(2, level - 1);
        saleCoins = buyCoins / 2;
        buyDio = 10 * level;
        timeReward = 5 * System.Math.Pow(2, level - 1);
    }
}
