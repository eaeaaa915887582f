/*
 * Shop manager subclass for food skins, reusing the base shop behaviour.
 */
using UnityEngine;

public class FoodShopManager : ShopManager {
    private void SelectSkin(Skin skin, Transform itemTransform)
    {
       
    }

}
