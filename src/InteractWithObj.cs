/*
 * Lets the player use a specific held item on a specific target. While PickUpObject's held object
 * is pickedup, a two-unit forward ray checks whether interactedobject is in front. Holding E then
 * sets the target's InteractedBehaviour.performFunction flag, which that component acts on in its
 * own Update.
 */
using UnityEngine;
using UnityEngine.UI;

public class InteractWithObj : MonoBehaviour
{
    public GameObject pickedup;
    public GameObject interactedobject;
    public GameObject popuptext = null;
    PickUpObject pickupscript;
    public bool performinteraction;

    // Start is called before the first frame update
    void Start()
    {
        pickupscript = FindObjectOfType<PickUpObject>();
    }

    // Update is called once per frame
    void Update()
    {
        // Nothing runs unless the configured item is the one held, and performinteraction keeps
        // its last value until then.
        if (pickupscript.heldobj == pickedup)
        {

            RaycastHit hit;
            if (Physics.Raycast(transform.position, transform.TransformDirection(Vector3.forward), out hit, 2))
            {
                Debug.DrawRay(transform.position, transform.TransformDirection(Vector3.forward) * hit.distance, Color.yellow);
                Debug.Log("INTERACTION AVAILABLE");
                
                if (hit.collider.gameObject == interactedobject)
                {
                    performinteraction = true;
                }
                else
                {
                    performinteraction = false;
                }

            }
            else
            {
                Debug.DrawRay(transform.position, transform.TransformDirection(Vector3.forward) * 10, Color.white);
                Debug.Log("NO INTERACTION AVAILABLE");
                if (hit.collider == null || hit.collider.gameObject != interactedobject)
                {
                    performinteraction = false;
                    // Returns early because nothing was hit, so E is ignored this frame.
                    return;
                }
            }

            if (performinteraction)
            {
                if (Input.GetKey(KeyCode.E))
                {
                    // Only sets the flag, and requires the target to carry an InteractedBehaviour
                    // component.
                    interactedobject.GetComponent<InteractedBehaviour>().performFunction = true;
                }
            }
        }
    }
}
