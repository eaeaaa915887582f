/*
 * Knife skin asset type, creatable from the editor's Shop skin menu.
 */
using UnityEngine;

[CreateAssetMenu (fileName = "New Knife", menuName = "Shop/Skin/Create Knife")]
public class KnifeSkin : Skin {
    
}
