/*
 * Handles picking up and dropping objects tagged Interactable. While not holding, a two-unit
 * forward ray records the tagged object in front as heldobj, or falls back to placeholderobj when
 * nothing is hit. A left click then toggles holding. While holding, the object is parented to
 * player, kept at heldPos in the player's local space and turned to face the player's forward; on
 * release, it is unparented and heldobj returns to the placeholder.
 */
using UnityEngine;

public class PickUpObject : MonoBehaviour
{
    bool canhold, holding;
    public GameObject heldobj;
    public GameObject placeholderobj;
    public GameObject player;

    public Vector3 heldPos;

    // Start is called before the first frame update
    void Start()
    {
        // placeholderobj stands for empty hands; other scripts compare heldobj against real items.
        heldobj = placeholderobj;
        holding = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (holding == false)
        {
            RaycastHit hit;
            if (Physics.Raycast(transform.position, transform.TransformDirection(Vector3.forward), out hit, 2))
            {
                Debug.DrawRay(transform.position, transform.TransformDirection(Vector3.forward) * hit.distance, Color.yellow);
                // A hit on an untagged object leaves canhold and heldobj as they were.
                if (hit.collider.gameObject.tag == "Interactable")
                {
                    canhold = true;
                    heldobj = hit.collider.gameObject;
                }
            }
            else
            {
                Debug.DrawRay(transform.position, transform.TransformDirection(Vector3.forward) * 10, Color.white);
                if (hit.collider == null || hit.collider.gameObject.tag != "Interactable")
                {
                    canhold = false;
                    heldobj = placeholderobj;
                    heldobj.transform.parent = null;
                }
            }
        }

        HoldObject();
    }

    void HoldObject()
    {
        if (canhold)
        {
            if (Input.GetKeyDown(KeyCode.Mouse0))
            {
                if (heldobj != placeholderobj)
                {
                    holding = !holding;
                }
            }
        }

        if (holding)
        {
            heldobj.transform.parent = player.transform;
            // TransformDirection turns heldPos into a world offset, so the object stays in front
            // of the player as they turn.
            heldobj.transform.position = player.transform.position + (player.transform.TransformDirection(heldPos));
            heldobj.transform.forward = player.transform.forward;
            heldobj.GetComponent<Rigidbody>().isKinematic = false;
        }
        // Runs every frame while not holding; only an object just dropped, still parented to the
        // player, is given a downward velocity of 1.
        if (holding == false)
        {
            if (heldobj.transform.parent == player.transform)
            {
                heldobj.GetComponent<Rigidbody>().velocity = Vector3.down;
            }
            heldobj.transform.parent = null;
            heldobj = placeholderobj;
            holding = false;
            heldobj.transform.parent = null;
        }
    }
}
