/*
 * Holds the string key constant for the hole item index.
 */
using UnityEngine;

public class SytheticKey
{
    public const string Hole_ItemIndex = "Hole_ItemIndex";//编号
}
