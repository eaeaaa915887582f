/*
 * Lets the player spend 200 diamonds to unlock one skin, chosen at random among the shop's
 * still-locked items. GetRandomSkin gathers the locked items, picks one, and either pays and
 * updates it or shows a tip when diamonds are short. The other methods only log a transform
 * hierarchy for debugging.
 */
using UnityEngine;
using UnityEngine.UI;

public class RandomSkin : MonoBehaviour
{
    [SerializeField] private ShopManager shopManager;

    public void GetRandomSkin()
    {
        var lockShopItems = new System.Collections.Generic.List<ShopItem>();
        foreach (var shopItem in shopManager.shopItems)
        {
            if (!shopItem.Skin.IsUnlocked)
            {
                lockShopItems.Add(shopItem);
            }
        }

        // With nothing left locked it returns before any charge or food refresh.
        if (lockShopItems.Count == 0)
        {
            Debug.Log("There are no more locked items in: " + shopManager.name);
            return;
        }
        var skin_index = Random.Range(0, lockShopItems.Count);
        // Only a balance of at least 200 pays; the randomly picked item is unlocked and its shop
        // entry redrawn.
        if (Singleton<Wallet>.Instance.Diamond >= 200)
        {            
            Singleton<Wallet>.Instance.Diamond -= 200;
            lockShopItems[skin_index].Skin.IsUnlocked = true;
            lockShopItems[skin_index].UpdateItem();
        }
        else
        {
            FindObjectOfType<TIP>().ShowMessage("钻石不足");
            Debug.Log("Not enough money " + " (" + Singleton<Wallet>.Instance.Money + " out of 500) to buy '" + lockShopItems[skin_index].Skin.name + "' from '" + shopManager.name + "'");
        }


        // Runs even when the purchase failed, so the unlocked food list is rebuilt either way.
        Singleton<Assets>.Instance.UpdateUnlockedFood();
    }

    void OnShowChild(Transform parent)  //显示父对象和子对象的名字
    {
        for (int i = 0; i < parent.childCount; i++)  //遍历父对象的子对象
        {
            Debug.Log("MyLog: 父对象的名字是" + parent.name + "子对象的名字是" + parent.GetChild(i).name);
            // Depth first, so a child's whole subtree is logged before its next sibling.
            OnShowChild(parent.GetChild(i));  //递归子对象
        }
    }

    void OnShowText(Transform parent)       //显示父对象和子对象的名字还有字体
    {
        // GetComponentsInChildren also includes the parent's own Text and skips inactive objects
        // by default.
        Text[] result = parent.transform.GetComponentsInChildren<Text>();  //得到对象父物体上所有子物体组件
        for (int i = 0; i < result.Length; i++)
            Debug.Log("MyLog: 字体父对象的名字是：" + result[i].transform.parent.name + "字体的名字是：" + result[i].transform.name + "字体是" + result[i].text);
    }

    void OnFindParent(Transform child)      //显示和寻找父对象名字
    {
        if (child.transform.parent != null)
        {
            Debug.Log("MyLog: find父对象是：" + child.transform.parent.name);
            // Recurses until it reaches a transform with no parent, logging every ancestor up to
            // the root.
            OnFindParent(child.transform.parent);
        }
    }
}
