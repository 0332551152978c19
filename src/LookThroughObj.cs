/*
 * Sphere-casts forward from this object each frame. It sets AffectEnabled when the first hit
 * carries TagToAffect and this object has a parent, as when PickUpObject holds it. While enabled,
 * it writes TagToAffect into SightManager.TagType, which chooses the hidden objects whose layer
 * changes.
 */
using UnityEngine;

public class LookThroughObj : MonoBehaviour
{
    public string TagToAffect;
    public bool AffectEnabled;
    public GameObject player;
    SightManager Manager;
    public float SpherecheckRadius;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("MainCamera");
        Manager = FindObjectOfType<SightManager>();
    }

    // Update is called once per frame
    void Update()
    {
        SphereCheck();



        if (AffectEnabled)
        {
            Manager.TagType = TagToAffect;
        }
    }

    void SphereCheck()
    {
        RaycastHit hit;
        // Infinite range, so a matching object straight ahead counts however far away it is.
        if (Physics.SphereCast(gameObject.transform.position, SpherecheckRadius, gameObject.transform.forward, out hit, Mathf.Infinity))
        {
            if(hit.collider.gameObject.tag == TagToAffect)
            {
                if(gameObject.transform.parent != null)
                {
                    AffectEnabled = true;
                    Debug.Log("affect enabled");

                }
                else if(gameObject.transform.parent == null)
                {
                    AffectEnabled = false;
                }
            }
            else
            {
                AffectEnabled = false;
            }
        }
        else
        {
            AffectEnabled = false;
        }
    }
}
