/*
 * Builds a shop from skin assets in Resources. It loads either everything under itemsAdrese or,
 * when type equals itemsAdrese, exactly 36 skins by numbered name. Each skin gets a ShopItem, and
 * the skin saved under shopName is selected again. Selecting moves the selector under the chosen
 * item and saves the choice. In the numbered case, CreateKnife also applies the current selection
 * to the knife shop's holder.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShopManager : MonoBehaviour {

	[SerializeField] string shopName;
    [SerializeField]
    protected string itemsAdrese;
	[SerializeField] GameObject shopItemPrefab;
	[Tooltip("The selection indicator. It switches betweeen selected items.")]
	[SerializeField] Transform selector;
	[Tooltip("The parent of Shop Items.")]
	[SerializeField] Transform itemHolder;


    [HideInInspector] public List<ShopItem> shopItems = new List<ShopItem>();

    public Skin[] skins;//array contains all of the items
    [SerializeField]public string type;
    private bool ad_show_flag = false;
    void Start ()
{
    if (type != itemsAdrese) 

    	skins = Resources.LoadAll<Skin>(itemsAdrese);
    else { 

	    		skins = new Skin[36];
	    	    for (int i = 1; i < 37; i ++) { 
    			
    			// Names follow the pattern folder, space, number: with itemsAdrese set to Knife,
    			// the first is Knife/Knife 1. A missing asset leaves a null entry.
    			Skin one_skin = Resources.Load<Skin>(itemsAdrese+"/"+itemsAdrese+" "+i.ToString());
    			skins[i-1] = one_skin;

    	    }
   }
   CreateShop();
   CreateKnife();

}


	private void OnShowChild(Transform parent) { 
		for (int i = 0; i<parent.childCount; i++) {
			Debug.Log("MyLog: 父对象的名字是" + parent.name + "子对象的名字是" + parent.GetChild(i).name);
			OnShowChild(parent.GetChild(i));
		}
	}

	private void OnShowText(Transform parent) { 
		Text[] texts= parent.transform.GetComponentsInChildren<Text>();
		for (int i = 0; i < texts.Length; i++) {
			Debug.Log("MyLog: 字体父对象的名字是：" + texts[i].transform.parent.name + "字体的名字是：" + texts[i].transform.name + "字体是" + texts[i].text);
		}
	}


	private void OnFindParent(Transform child) {
		if (child.transform.parent!=null)
		{
			Debug.Log("MyLog: find父对象是：" + child.transform.parent.name);
			OnFindParent(child.transform.parent);
		}
	}

	public void CreateKnife()
    {
        if (type != itemsAdrese)
        {
            return;
        }

        // CurSelect is one-based, hence the minus one.
        SelectSkin(skins[ShopDataManager.GetInstance().CurSelect - 1], FindObjectOfType<KnifeShopManager>().playerKnifePos);
    }
   void CreateShop () {
		for (int i = 0; i < skins.Length; i++) {
			var item = Instantiate(shopItemPrefab, itemHolder).GetComponent<ShopItem>();
			item.Instantiate(skins[i], this);
			shopItems.Add(item);

			// The preference defaults to Default, so a skin named Default is selected when nothing
			// has been saved.
			if (PlayerPrefs.GetString(shopName, "Default") == skins[i].name) {
				SelectSkin(skins[i], item.transform);

			}

           
        }

        gameObject.transform.Find("Toggler/Money for Ad").gameObject.SetActive(true);

    }

    public virtual void SelectSkin(Skin skin, Transform itemTransform) {
		selector.transform.position = itemTransform.position;
		// Reparenting makes the selector move with the selected item.
		selector.parent = itemTransform;

		PlayerPrefs.SetString(shopName, skin.name);
	}
}
