/*
 * Holds the three plane objects that MapTrigger moves forward as the player passes.
 */
using UnityEngine;

public class MapController : MonoBehaviour
{

    public GameObject plane1;
    public GameObject plane2;
    public GameObject plane3;
    public GameObject Clone;
    private int CreatTime=0;

  public void CloneCube(int value){
    }

}
