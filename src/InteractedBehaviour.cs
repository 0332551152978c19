/*
 * Carries out an effect on its own object once performFunction is set, chosen by functionnumber. 1
 * re-tags the object named Pickaxe as Interactable and deactivates itself. 2 disables its collider
 * and sets its local position and rotation. 3 deactivates itself, and other numbers do nothing.
 */
using UnityEngine;

public class InteractedBehaviour : MonoBehaviour
{
    public bool performFunction;
    public int functionnumber;
    GameObject Pick;
    bool changetag;

    // Start is called before the first frame update
    void Start()
    {
        Pick = GameObject.Find("Pickaxe");
        // Untagged at start, so PickUpObject cannot grab the pickaxe until ShovelFunction tags it
        // Interactable again.
        Pick.tag = "EmptyTag";
    }

    // Update is called once per frame
    void Update()
    {
        if(performFunction == true)
        {
            switch (functionnumber)
            {
                default:
                    break;
                case 1:
                    ShovelFunction();
                    break;
                case 2:
                    KeyFunction();
                    break;
                case 3:
                    PickaxeFunction();
                    break;

            }
        }
    }

    void ShovelFunction()
    {
        Debug.Log("holding shovel");
        Pick.tag = "Interactable";
        changetag = false;
        gameObject.SetActive(false);
    }

    void KeyFunction()
    {
        gameObject.GetComponent<MeshCollider>().enabled = false;
        Debug.Log("holding key");
        gameObject.transform.localPosition = new Vector3(0.0155f, 0f, 0.0196f);
        gameObject.transform.localRotation = new Quaternion(0f, 45f, 0f, 50f);
    }

    void PickaxeFunction()
    {
        Debug.Log("holding pickaxe");
        gameObject.SetActive(false);
    }
}
