/*
 * Removes level pieces that enter this trigger: a slice or sliced piece takes its parent object
 * with it, while metal and desk obstacles are destroyed alone.
 */
using UnityEngine;

public class Trigger : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Slice") || other.gameObject.CompareTag("Sliced"))
        {
            Destroy(other.gameObject.transform.parent.gameObject); //Destroy the slice
        }

        if (other.gameObject.CompareTag("Metal") || other.gameObject.CompareTag("Desk"))
        {
            Destroy(other.gameObject); //Destroy the obstacle
        }
    }
}
