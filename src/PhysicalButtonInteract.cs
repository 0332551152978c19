/*
 * Lets the player press keypad buttons. When a two-unit forward ray hits an object tagged
 * PhysicalButton and E goes down this frame, it flips that button's Activated flag.
 * PhysicalButtonBehaviour then turns that flag into a digit for BombCodeInput.
 */
using UnityEngine;

public class PhysicalButtonInteract : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        RaycastHit hit;
        if (Physics.Raycast(transform.position, transform.TransformDirection(Vector3.forward), out hit, 2))
        {
            Debug.DrawRay(transform.position, transform.TransformDirection(Vector3.forward) * hit.distance, Color.yellow);
            if (hit.collider.gameObject.tag == "PhysicalButton" && Input.GetKeyDown(KeyCode.E))
            {
                hit.collider.gameObject.GetComponent<PhysicalButtonBehaviour>().Activated = !hit.collider.gameObject.GetComponent<PhysicalButtonBehaviour>().Activated;
            }
        }
        else
        {
            Debug.DrawRay(transform.position, transform.TransformDirection(Vector3.forward) * 10, Color.white);
        }

    }
}
