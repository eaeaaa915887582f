/*
 * Knife shop that, on top of moving the selector, replaces the knife model held at playerKnifePos
 * with the chosen skin's prefab.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class KnifeShopManager : ShopManager {
    [SerializeField] public Transform playerKnifePos;
    GameObject currentKnife;
    public override void SelectSkin(Skin skin, Transform itemTransform) {
		base.SelectSkin(skin, itemTransform);

        if (currentKnife != null)
        {
			Destroy(currentKnife);
		}
		currentKnife = Instantiate(skin.Prefab, playerKnifePos);
    }
}
