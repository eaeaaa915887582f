using AssetPack;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Manages the Assets of skin Items
/// The FoodArray and UnlockedFood lists can be used to display
/// the available and unlocked food items in the in game skin shop
/// </summary>
public class Assets : Singleton<Assets> {
    /// <summary>
    /// An array containing all skin items usable in the game
    /// </summary>
	public Skin[] foodArray;
    /// <summary>
    /// An array containing all unlocked skin items
    /// </summary>
    public List<Skin> unlockedFood;

    public Skin[] FoodArray{ get{ return foodArray; } }
    public List<Skin> UnlockedFood {get{ return unlockedFood; } }

    protected override void Awake() {
        base.Awake();

        foodArray = Resources.LoadAll<Skin>("Food");
        UpdateUnlockedFood();
    }

    /// <summary>
    /// UpdateUnlockedFood checks all skin items and adds the unlocked ones to the UnlockedFood list
    /// </summary>
    public void UpdateUnlockedFood() {
        unlockedFood.Clear();

        foreach (Skin skin in foodArray) {
            if (skin.IsUnlocked) {
                unlockedFood.Add(skin);
            }
        }
    }
}
