/*
 * Manages a board of holes. Each child of this object is a Hole_Item whose item_Index is 0 when
 * empty and otherwise the level of the item it holds. Buying places an sy_item prefab in the first
 * empty hole, records its level there and charges coins or diamonds through ShopDataManager; one
 * overload skips the charge. Start gathers the holes first, then raises the stored max level,
 * labels the buy button and adds a diamond purchase button. Update shows the per-second income
 * from the filled holes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SytheticManager : MonoBehaviour
{
    public List<Hole_Item> hole_Items;
    public Button defaultBuyBtn;
    public Text coinCreatNortime;

    // Use this for initialization
    void Start()
    {
        Debug.Log("SytheticManager start");
        
        // Order matters: the two calls after this one read hole_Items, which is filled here.
        gethole_Items();
        gethole_MaxLevel();
        BuyItemPointCount();

        CreateDiamondBuyButton();
    }

    void Update()
    {
        //display it
        coinCreatNortime.text = "";
        // This uses integer division: holes whose rewards total 23 show 4. The text is rebuilt
        // every frame, so "/s" appears once.
        ShopDataManager.CoinTxT(getholeItemReward()/5, coinCreatNortime);
        coinCreatNortime.text += "/s";
    }

    /// <summary>
    /// 随机购买1个刀
    /// </summary>
    public void BuyItem()
    {
            // Buys three levels below the highest reached, with a floor of level 1: CurMaxLevel 7
            // gives 4, and CurMaxLevel 3 gives 0, raised to 1. BuyItemPointCount uses the same
            // formula, so the button shows this price.
            int value = ShopDataManager.GetInstance().CurMaxLevel - 3;
            if (value <= 0)
            {
                value = 1;
            }

            ItemData itemdata = new ItemData(value);
		    // This check runs before the slot search, so a player short of coins gets the tip and
		    // nothing changes.
		    if (itemdata.buyCoins > ShopDataManager.GetInstance().CurCoins)
		    {
			    FindObjectOfType<TIP>().ShowMessage("金币不足");
			    return;
	       	}
            // Fills only the first empty hole. The tip fires when the last index is reached
            // without a break; an empty hole list does nothing at all.
            for (int i = 0; i < hole_Items.Count; i++)
            {
                if (hole_Items[i].item_Index == 0)
                {
                    GameObject Item = Instantiate(Resources.Load("sy_item", typeof(GameObject))as GameObject, hole_Items[i].transform);
				    Item.transform.localPosition = Vector2.zero;
                    Item.GetComponent<Sythetic_Item>().OnIndexChange(value);
                    hole_Items[i].item_Index = value;
                    //buy item need coins
                    ShopDataManager.GetInstance().CurCoins -= (int)itemdata.buyCoins;
                    break;
                }
                if (i == hole_Items.Count - 1)
                {
				    FindObjectOfType<TIP>().ShowMessage("没有多余空位");
                }
            }
    }
    /// <summary>
    /// 购买指定刀
    /// </summary>
    public void BuyItem(int value)
    {
		ItemData itemdata = new ItemData(value);
		
		if (itemdata.buyCoins > ShopDataManager.GetInstance().CurCoins)
		{
			FindObjectOfType<TIP>().ShowMessage("金币不足");
			return;
        }
        for (int i = 0; i < hole_Items.Count; i++)
        {
            if (hole_Items[i].item_Index == 0)
            {
                GameObject Item = Instantiate(Resources.Load("sy_item", typeof(GameObject))as GameObject, hole_Items[i].transform);
				Item.transform.localPosition = Vector2.zero;
                Item.GetComponent<Sythetic_Item>().OnIndexChange(value);
                hole_Items[i].item_Index = value;
                //buy sold item minus coins
                ShopDataManager.GetInstance().CurCoins -= (int)itemdata.buyCoins;
                break;
            }
            if (i == hole_Items.Count - 1)
            {
				FindObjectOfType<TIP>().ShowMessage("没有多余空位");
            }
        }
    }

    /// <summary>
    /// 购买指定刀
    /// </summary>
    public void BuyItemByDio(int value)
    {
        ItemData itemdata = new ItemData(value);

        // Same flow as the coin purchase, but priced and paid in diamonds through buyDio and
        // CurDio.
        if (itemdata.buyDio > ShopDataManager.GetInstance().CurDio)
        {
            FindObjectOfType<TIP>().ShowMessage("钻石不足");
            return;
        }
        for (int i = 0; i < hole_Items.Count; i++)
        {
            if (hole_Items[i].item_Index == 0)
            {
                GameObject Item = Instantiate(Resources.Load("sy_item", typeof(GameObject)) as GameObject, hole_Items[i].transform);
                Item.transform.localPosition = Vector2.zero;
                Item.GetComponent<Sythetic_Item>().OnIndexChange(value);
                hole_Items[i].item_Index = value;
                ShopDataManager.GetInstance().CurDio -= (int)itemdata.buyDio;
                break;
            }
            if (i == hole_Items.Count - 1)
            {
                FindObjectOfType<TIP>().ShowMessage("没有多余空位");
            }
        }
    }

    /// <summary>
    /// 购买指定刀
    /// </summary>
    public void BuyItem(int value, bool free = true)
    {
        if (!free)
        {
            return;
        }

        ItemData itemdata = new ItemData(value);

        for (int i = 0; i < hole_Items.Count; i++)
        {
            if (hole_Items[i].item_Index == 0)
            {
                GameObject Item = Instantiate(Resources.Load("sy_item", typeof(GameObject)) as GameObject, hole_Items[i].transform);
                Item.transform.localPosition = Vector2.zero;
                Item.GetComponent<Sythetic_Item>().OnIndexChange(value);
                hole_Items[i].item_Index = value;
                break;
            }
            if (i == hole_Items.Count - 1)
            {
                FindObjectOfType<TIP>().ShowMessage("没有多余空位");
            }
        }
    }

    /// <summary>
    /// 售出物品
    /// </summary>
    /// <param name="item"></param>
    public void SaleItem(ItemData item)
    {
        // saleCoins is truncated to int before it is added.
        ShopDataManager.GetInstance().CurCoins += (int)item.saleCoins;
    }
    /// <summary>
    /// 是否有空位
    /// </summary>
    /// <returns></returns>
    public bool isHasSpaces()
    {
        for (int i = 0; i < hole_Items.Count; i++)
        {
            if (hole_Items[i].item_Index == 0)
            {
                return true;
            }
        }
        return false;
    }
	/// <summary>
	/// Labels the default buy button with the price of the level BuyItem() would buy. It takes the
	/// icon from skins[value - 1], so level 1 must sit at index 0.
	/// </summary>
	public void BuyItemPointCount()
    {
        int value = ShopDataManager.GetInstance().CurMaxLevel - 3;
        if (value <= 0)
        {
            value = 1;
        }

        ShopDataManager.CoinTxT(new ItemData(value).buyCoins, defaultBuyBtn.GetComponentInChildren<Text>());

        defaultBuyBtn.transform.GetChild(1).GetComponent<Image>().sprite = FindObjectOfType<KnifeShopManager>().skins[value - 1].Icon;
    }
	

    /// <summary>
    /// 将所有孔组件获取到List容器中
    /// </summary>
    public void gethole_Items()
    {
        if (hole_Items == null)
        {
            hole_Items = new List<Hole_Item>();
        }
        else { hole_Items.Clear(); }
        // Adds one entry per child in sibling order; a child without a Hole_Item adds null.
        for (int i = 0; i < transform.childCount; i++)
        {
            hole_Items.Add(transform.GetChild(i).GetComponent<Hole_Item>());

        }
    }
    /// <summary>
    /// 当前孔隙中的最大等级
    /// </summary>
    /// <returns></returns>
    public void gethole_MaxLevel()
    {
        // Starts at 1, and this method only ever raises CurMaxLevel: holes holding 0, 3 and 5 give
        // 5, which replaces a stored 4 but leaves a stored 8.
        int value = 1;
        for (int i = 0; i < hole_Items.Count; i++)
        {
            if (hole_Items[i].item_Index >= value)
            {
                value = hole_Items[i].item_Index;
            }
        }
        if (ShopDataManager.GetInstance().CurMaxLevel < value)
        {
            ShopDataManager.GetInstance().CurMaxLevel = value;
        }
        print("最大等级 : " + value);
    }
    /// <summary>
    /// 获取所有孔隙中的物品奖励
    /// </summary>
    /// <returns></returns>
    public int getholeItemReward()
    {
        int count = 0;
        for (int i = 0; i < hole_Items.Count; i++)
        {
            if (hole_Items[i].item_Index != 0)
            {
                // Each timeReward is truncated to int before summing.
                ItemData data = new ItemData(hole_Items[i].item_Index);
                count += (int)data.timeReward;
            }
        }
        return count;
    }

    private void CreateDiamondBuyButton()
    {
        // The clone is copied from the child named Diamond under the coin text's grandparent.
        var parent = coinCreatNortime.transform.parent.parent;

        var refItem = parent.transform.Find("Diamond").gameObject;

        var item = Instantiate(refItem);

        // Assigning parent keeps the world position, so the local scale, rotation and position set
        // afterwards are what place the clone: 150 units below the original, at 1.35 scale.
        item.transform.parent = parent;

        item.transform.localScale = Vector3.one * 1.35f;
        item.transform.SetAsLastSibling();
        item.transform.localRotation = Quaternion.identity;
        item.transform.localPosition = refItem.transform.localPosition - new Vector3(0, 150, 0);

        item.transform.Find("Image/Text").GetComponent<Text>().text = "6元购500钻石";

        item.AddComponent<Button>().onClick.AddListener(
            () => {
                Debug.Log("MyLog: 开始购买钻石");


                AndroidJavaClass jc = new AndroidJavaClass("org.roid.purchase.PurchaseHelper");
                // Registers this GameObject's name and "PurchaseSuccess" with the purchase helper,
                // so the private method below is reached by name. Renaming either breaks the
                // purchase reward.
                jc.SetStatic<string>("purchaseObject", gameObject.name);
                jc.SetStatic<string>("purchaseFunction", "PurchaseSuccess");


                AndroidJavaClass jc2 = new AndroidJavaClass("org.roid.mio.billing.MioBillingManager");
                jc2.CallStatic("payNew", new object[] {
                    "YOUR_DIAMOND500_PRODUCT_ID"
                });
            }
        );

    }

    private void PurchaseSuccess()
    {
        Debug.Log("MyLog: PurchaseSuccess");

        // Grants 500 diamonds through the wallet on a reported purchase.
        Singleton<Wallet>.Instance.ClaimDiamond(500, 1);



    }
}
