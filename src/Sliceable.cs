using UnityEngine;

public class Sliceable : MonoBehaviour {

    [SerializeField] SliceableData data;

    /// <summary>
    /// reference to the Data that created this Sliceable instance
    /// </summary>
    public SliceableData Data { get { return data; } }

}
