/*
 * Checks the knife and food skin shops, the merge shop's holes and knife tiles, buying with coins,
 * diamonds or ads, and the formatter that writes coin amounts with suffixes. Hole and Item build
 * the scene paths of a hole and of the knife tile inside it. Level reads the knife level saved for
 * a hole, which is 0 when the hole is empty. Moving knives uses the drag command between two
 * paths, and a merge shows its result after a 0.5 s wait.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : GameTest
{
    const string Shop = "UI/SyntheticCanvas/";
    const string Pan = Shop + "ShopPan/";

    /// <summary>
    /// The tile is a clone under the hole, so the path stops resolving once the hole is empty.
    /// </summary>
    static string Item(int hole) => Pan + "Hole_item (" + hole + ")/sy_item(Clone)";

    static string Hole(int hole) => Pan + "Hole_item (" + hole + ")";

    static int Level(int hole) => PlayerPrefs.GetInt("Hole_ItemIndex" + hole);

    [Fact]
    public void SkinShopsUnlockAtRandomSelectAndSwapTheKnife()
    {
        StartGame();
        Do("click UI/Knife Shop/Random");
        // A random knife skin costs 200 of the starting 1500 diamonds.
        Assert.Equal(1300, Wallet.Diamond);
        var tiles = GameObject.Find("UI/Knife Shop/Items").transform;
        // Starts at tile 1 and walks to the first tile whose skin is unlocked. The path then names
        // that tile by its index plus one after the #.
        int tile = 1;
        while (!tiles.GetChild(tile).GetComponent<ShopItem>().Skin.IsUnlocked) tile++;
        string knife = tiles.GetChild(tile).GetComponent<ShopItem>().Skin.name;
        Assert.NotNull(Find("UI/Knife Shop/Items/Shop Item(Clone)#" + (tile + 1) + "/Display"));

        Do("click UI/Knife Shop/Items/Shop Item(Clone)#" + (tile + 1) + "/Display", "wait 0.1");
        Assert.NotNull(GameObject.Find("Player/Knife Pos/" + knife + "(Clone)"));
        Assert.Null(GameObject.Find("Player/Knife Pos/Knife 1(Clone)"));
        Assert.Equal(knife, PlayerPrefs.GetString("KnifeSkin"));

        // A food unlocked at random joins the food that spawns.
        Do("click UI/Food Shop/Random");
        // One random food unlock raises the unlocked food from two to three.
        Assert.Equal(3, Assets.Instance.UnlockedFood.Count);

        Wallet.Diamond = 150;
        Do("click UI/Knife Shop/Random");
        // 150 diamonds are below the 200 cost, so nothing is spent and the shortage tip is shown.
        Assert.Equal(150, Wallet.Diamond);
        Assert.Equal("钻石不足", Text("UI/TIP(Clone)/Text"));
    }

    [Fact]
    public void MergeShopBuysMergesEarnsAndRestores()
    {
        StartGame();
        Do("click " + Shop + "Buy", "click " + Shop + "Buy");
        // Each buy costs 100 coins and fills the next free hole, so the two knives land in holes 1
        // and 2.
        Assert.Equal(499800, Wallet.Money);
        Assert.Equal("Knife 1", Sprite(Item(2)));

        // Dropping one level 1 knife on the other merges them into a level 2 knife in the target
        // hole and empties the hole it came from.
        Do("drag " + Item(2) + " " + Item(1), "wait 0.5");
        Assert.Equal("Knife 2", Sprite(Item(1)));
        Assert.Null(GameObject.Find(Item(2)));
        Assert.Equal(2, ShopDataManager.GetInstance().CurMaxLevel);
        Assert.Equal(2, ShopDataManager.GetInstance().CurSelect);
        Assert.NotNull(GameObject.Find("Player/Knife Pos/Knife 2(Clone)"));
        Assert.Equal("Knife 2", Sprite(Shop + "Preview"));
        // A level 2 knife earns 10 coins every 5 seconds.
        Assert.Equal("2/s", Text(Shop + "Top/Income/Text"));
        double money = Wallet.Money;
        Do("wait 5");
        // 10 coins every 5 s is what the text shows as 2/s.
        Assert.Equal(money + 10, Wallet.Money);

        // Restart reloads the scene, and the merged knife and the preview must come back from the
        // saved prefs.
        Do("click UI/Panels/Level Failed/Restart", "wait 0.1");
        Assert.Equal("Knife 2", Sprite(Item(1)));
        Assert.Equal("Knife 2", Sprite(Shop + "Preview"));
    }

    [Fact]
    public void BuyingTakesCoinsOrDiamondsOrAnAdAndNeedsAFreeHole()
    {
        StartGame();
        Do("click " + Shop + "Sale/Knife 2/Diamonds");
        // Knife 2 costs 20 diamonds and goes into the first free hole.
        Assert.Equal(1480, Wallet.Diamond);
        Assert.Equal(2, Level(1));
        Do("click " + Shop + "Sale/Knife 3/Ad");
        Assert.Equal(3, Level(2));
        Do("click " + Shop + "Sale/Knife 4/Coins");
        Assert.Equal(4, Level(3));
        // Knife 4 is bought for 800 coins.
        Assert.Equal(500000 - 800, Wallet.Money);

        Wallet.Money = 50;
        // 50 coins are not enough for a 100-coin buy, so hole 4 stays empty.
        Do("click " + Shop + "Buy");
        Assert.Equal(0, Level(4));
        Assert.Equal("金币不足", Text("UI/TIP(Clone)/Text"));

        Wallet.Money = 1000;
        Do("wait 1.1", "click " + Shop + "Buy", "click " + Shop + "Buy", "click " + Shop + "Buy", "click " + Shop + "Buy");
        // 1000 − 3 × 100 = 700: three buys fill holes 4 to 6, and the fourth finds no free hole.
        Assert.Equal(1, Level(6));
        Assert.Equal(700, Wallet.Money);
        Assert.Equal("没有多余空位", Text("UI/TIP(Clone)/Text"));
    }

    [Fact]
    public void DroppingSwapsUnequalKnivesMovesToEmptyHolesAndMergesOnAHole()
    {
        StartGame(() =>
        {
            PlayerPrefs.SetInt("Hole_ItemIndex1", 1);
            PlayerPrefs.SetInt("Hole_ItemIndex2", 2);
        });
        // Knives of different levels swap holes.
        Do("drag " + Item(1) + " " + Item(2));
        Assert.Equal(2, Level(1));
        Assert.Equal(1, Level(2));
        Assert.Equal("Knife 1", Sprite(Item(2)));

        Do("drag " + Item(2) + " " + Hole(4));
        Assert.Equal(0, Level(2));
        Assert.Equal(1, Level(4));
        // A knife dropped on an empty hole moves there and sits at the hole's origin.
        Assert.Equal(Vector3.zero, GameObject.Find(Item(4)).transform.localPosition);

        // The buy fills hole 2, the first free one, with a level 1 knife, and dropping it on the
        // level 1 knife in hole 4 merges them into level 2.
        Do("click " + Shop + "Buy", "drag " + Item(2) + " " + Hole(4), "wait 0.5");
        Assert.Equal(0, Level(2));
        Assert.Equal(2, Level(4));
        Assert.Equal("Knife 2", Sprite(Item(4)));
    }

    [Fact]
    public void CoinTxTWritesAThousandsSuffix()
    {
        var text = new GameObject("Amount").AddComponent<Text>();
        // Each suffix stands for another factor of 1000; 1e19 is 10 × 10^18 and so shows as 10Qi.
        foreach (var (value, shown) in new[] { (950d, "950"), (1500d, "1.5K"), (2500000d, "2.5M"), (3e9, "3B"), (4.2e12, "4.2T"), (1e19, "10Qi") })
        {
            ShopDataManager.CoinTxT(value, text);
            Assert.Equal(shown, text.text);
        }
    }

    [Fact]
    public void DiamondPurchaseAnswersUnpaid()
    {
        StartGame();
        Do("click " + Shop + "Top/Diamond(Clone)", "wait 1");
        // The diamond purchase is expected to leave the 1500 starting diamonds unchanged.
        Assert.Equal(1500, Wallet.Diamond);
        Assert.Contains("was not made", Log);
    }
}
