/*
 * Keeps three map planes leapfrogging along z. When the player enters a trigger, one plane is
 * moved to 80 units past another.
 */
using UnityEngine;
public enum TriggerType {
    FIR,
    SEC,
    THI
}

public class MapTrigger : MonoBehaviour
{
    MapController mapController;
    [SerializeField]
    private TriggerType triggerType;

    private void Start()
    {
        mapController = FindObjectOfType<MapController>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other == null)
        {
            print("Collider other is null");
            return;
        }
        if (other.tag == "Player")
        {
            // Each trigger type moves one plane. FIR puts plane3 at plane1's z plus 80, SEC puts
            // plane1 after plane2, and THI puts plane2 after plane3, with x and y reset to 0. For
            // example, plane1 at z 160 puts plane3 at 240.
            switch (triggerType)
            {
                case TriggerType.FIR:
                    mapController.plane3.transform.position = new Vector3(0, 0, mapController.plane1.transform.position.z + 80);
                    break;
                case TriggerType.SEC:
                    mapController.plane1.transform.position = new Vector3(0, 0, mapController.plane2.transform.position.z + 80);
                    break;
                case TriggerType.THI:
                     mapController.plane2.transform.position = new Vector3(0, 0, mapController.plane3.transform.position.z + 80);
                    break;
                default:
                    break;
            }
        }
    }
}
