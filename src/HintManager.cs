/*
 * Drives the on-screen hint panel and the interaction prompt each frame. It first shows the
 * controls sprite for ShrinkTime seconds, then swaps to the bomb hint. Any hint with StartTimer
 * set is shown at full size for ShrinkTime seconds, then hidden by scaling it to zero. A two-unit
 * forward raycast sets the prompt text for whatever is in front. Pressing E on certain objects
 * swaps in their hint, unless PickUpObject reports a particular object as held.
 */
using UnityEngine;
using UnityEngine.UI;

public class HintManager : MonoBehaviour
{
    public Image HintImage;
    public Sprite PickHint, ChestHint, KeyHint, GemHint, BombHint, RockHint, Controls;
    public float ShrinkTime;
    public float timer;
    public bool StartTimer;
    public GameObject Pickaxe, BigTallRock, Key, Chest, Gem, Shovel;
    public Text InteractPrompt;
    PickUpObject PickupScript;

    void Start()
    {
        HintImage.sprite = Controls;
        timer = ShrinkTime;
        PickupScript = FindObjectOfType<PickUpObject>();
    }

    // Update is called once per frame
    void Update()
    {
        // Cleared every frame, so the prompt only shows while a ray hit below writes it again.
        InteractPrompt.text = "";
        // Only the opening controls sprite counts down here; once it becomes the bomb hint, this
        // block stops running.
        if(HintImage.sprite == Controls)
        {
            timer -= Time.deltaTime;
            if(timer <= 0)
            {
                HintImage.sprite = BombHint;
                timer = ShrinkTime;
                StartTimer = true;
            }
        }
        if(StartTimer)
        {
            timer -= Time.deltaTime;
            if(timer <= 0)
            {
                // Reset here so the next hint triggered by E gets a full ShrinkTime on screen.
                timer = ShrinkTime;
                // Scaling to zero hides the image without disabling it, so a later hint only needs
                // StartTimer to reappear.
                HintImage.transform.localScale = Vector3.zero;
                StartTimer = false;
            }
            else
            {
                // Reapplied on every frame the countdown runs, which restores the size after an
                // earlier zero scale.
                HintImage.transform.localScale = new Vector3(14.17794f, 7.56156f, 1);
            }
        }

        RaycastHit hit;
        // Uses the same two-unit range as the ray in PickUpObject, so prompts appear only at that
        // reach.
        if (Physics.Raycast(transform.position, transform.TransformDirection(Vector3.forward), out hit, 2))
        {
            Debug.DrawRay(transform.position, transform.TransformDirection(Vector3.forward) * hit.distance, Color.yellow);

            if (hit.collider.gameObject == Pickaxe)
            {
                InteractPrompt.text = "Press E to Interact";
                // The pickaxe hint is held back while the shovel is the held object.
                if (PickupScript.heldobj != Shovel)
                {
                    // GetKey is true on every held frame, so holding E keeps setting the sprite
                    // and StartTimer; the running countdown itself is not reset.
                    if (Input.GetKey(KeyCode.E))
                    {
                        HintImage.sprite = PickHint;
                        StartTimer = true;
                    }
                }
            }

            if (hit.collider.gameObject == BigTallRock)
            {
                InteractPrompt.text = "Press E to Interact";
                if (PickupScript.heldobj != Pickaxe)
                {
                    if (Input.GetKey(KeyCode.E))
                    {
                        HintImage.sprite = RockHint;
                        StartTimer = true;
                    }
                }
            }

            if(hit.collider.gameObject == Gem)
            {
                InteractPrompt.text = "Press E to Interact";
                // Looking at the gem while it is the held object skips its hint.
                if (PickupScript.heldobj != Gem)
                {
                    if (Input.GetKey(KeyCode.E))
                    {
                        HintImage.sprite = GemHint;
                        StartTimer = true;
                    }
                }
            }

            if (hit.collider.gameObject == Chest)
            {
                InteractPrompt.text = "Press E to Interact";
                // Both the chest and the key compare against Key, so neither hint shows while the
                // key is held.
                if (PickupScript.heldobj != Key)
                {
                    if (Input.GetKey(KeyCode.E))
                    {
                        HintImage.sprite = ChestHint;
                        StartTimer = true;
                    }
                }
            }

            if (hit.collider.gameObject == Key)
            {
                InteractPrompt.text = "Press E to Interact";
                if (PickupScript.heldobj != Key)
                {
                    if (Input.GetKey(KeyCode.E))
                    {
                        HintImage.sprite = KeyHint;
                        StartTimer = true;
                    }
                }
            }
            if(hit.collider.gameObject == Shovel)
            {
                InteractPrompt.text = "Left Click to Pick up objects";
            }

            if(hit.collider.gameObject.tag == "PhysicalButton")
            {
                // Reads the digit from the hit object's PhysicalButtonBehaviour, so every object
                // tagged PhysicalButton needs that component.
                InteractPrompt.text = "Press E to input " + hit.collider.gameObject.GetComponent<PhysicalButtonBehaviour>().valuetoadd.ToString();
            }
        }
        else
        {
            Debug.DrawRay(transform.position, transform.TransformDirection(Vector3.forward) * 10, Color.white);
            if (hit.collider == null || hit.collider.gameObject != Shovel || hit.collider.gameObject != Key || hit.collider.gameObject != Chest || hit.collider.gameObject != Pickaxe || hit.collider.gameObject != BigTallRock || hit.collider.gameObject != Gem)
            {
                InteractPrompt.text = "";
            }
        }
    }
}
