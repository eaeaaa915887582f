/*
 * One shop entry: it holds a skin and its manager, shows either the lock or the display according
 * to the skin's unlock state, and forwards selection to the manager.
 */
using UnityEngine;
using UnityEngine.UI;


public class ShopItem : MonoBehaviour {
    [SerializeField] GameObject display;
    [SerializeField] GameObject locker;
    [SerializeField] Image iconImage;

    Skin skin;

    ShopManager myManager;

    public Skin Skin {
        get { return skin; }
    }

    public void Select () {
        myManager.SelectSkin(skin, transform);
    }

    public void Instantiate(Skin skin, ShopManager myManager) {
        this.myManager = myManager;

        this.skin = skin;
        UpdateItem();
    }

    //updates the state of the item
    public void UpdateItem () {
        locker.SetActive(!skin.IsUnlocked);
        display.SetActive(skin.IsUnlocked);

        if (skin.Icon != null)
        {
            // Without an icon, the prefab's sprite stays.
            iconImage.sprite = skin.Icon;
        }
    }
}
