/*
 * A Skin asset that adds two colors and a distance value.
 */
using UnityEngine;


[CreateAssetMenu(fileName = "New SliceableData", menuName = "Create SliceableData")]
public class SliceableData : Skin {
    public Color colorA;
    public Color colorB;
    public float distance;
}
