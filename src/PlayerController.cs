/*
 * Moves the object forward along its local z each physics step at moveSpeed units per second.
 * Inside FixedUpdate, Time.deltaTime returns the fixed step.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour
{

    [SerializeField]
    private float moveSpeed;

    Rigidbody rigidbody;

    public Button button;
    // Start is called before the first frame update
    void Start()
    {
        rigidbody = GetComponent<Rigidbody>();
    }

    void FixedUpdate()
    {
        transform.Translate(0, 0, moveSpeed*Time.deltaTime);
    }
    public void Save() {
        
    }
}
