/*
 * Swaps the intact knife model for a fresh broken copy and back again; at most one broken copy
 * exists, and it is parented under this object.
 */
using UnityEngine;
public class Knife : MonoBehaviour
{
    [SerializeField] GameObject broken;
    [SerializeField] GameObject whole;
    GameObject brokenCopy;

    public void Break()
    {
        whole.SetActive(false);
        if (brokenCopy!=null)
        {
            Destroy(brokenCopy);
            brokenCopy = null;
        }
        // Cloning from the template leaves the template unchanged, so it can be reused on later
        // breaks.
        brokenCopy=Instantiate(broken, broken.transform.position, broken.transform.rotation, this.transform);
        brokenCopy.SetActive(true);
    }

    public void Revive()
    {
        if (brokenCopy!=null)
        {
            Destroy(brokenCopy);
            brokenCopy = null;
        }
        whole.SetActive(true);
    }
}
