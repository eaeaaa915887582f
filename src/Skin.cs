/*
 * Base skin asset holding an icon, a prefab and an unlock state, with unlocks stored in
 * PlayerPrefs under the asset name plus IsUnlocked.
 */
using UnityEngine;

public abstract class Skin : ScriptableObject {
   
    /*
    *the icon of each skins 
    */

    [SerializeField] Sprite icon;

	[SerializeField] bool isPreunlocked;
	[SerializeField] GameObject skinPrefab;

    public GameObject Prefab
    {
        get { return skinPrefab; }
    }
    public Sprite Icon {
        get { return icon; }
    }

	public bool IsUnlocked {
		get {

			if (PlayerPrefs.GetInt(this.name + "IsUnlocked", 0) == 1 || isPreunlocked)
            {
                return true;
            }
            else

                return false;
        }
        // Whatever value is assigned, this stores 1, marking the skin as unlocked.
        set { PlayerPrefs.SetInt(this.name + "IsUnlocked", 1); }
    }
}
