/*
 * Food skin asset type, creatable from the editor's Shop skin menu.
 */
using UnityEngine;
[CreateAssetMenu (fileName = "New Food", menuName = "Shop/Skin/Create Food")]
public class FoodSkin : Skin {
}
