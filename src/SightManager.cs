/*
 * Each frame, sets the LayerNumber of every HideObject whose tag equals TagType. The value is
 * Seenlayers while the LookThroughObj found at Start has AffectEnabled, and 8 otherwise;
 * HideObject then applies that layer to its own object.
 */
using UnityEngine;

public class SightManager : MonoBehaviour
{
    public HideObject[] HiddenObjs;
    public LookThroughObj [] RevealingObjs;

    public LookThroughObj RevealingObj;
    //Tags to change layers too
    public string TagType;

    public int Seenlayers;

    // Start is called before the first frame update
    void Start()
    {
        HiddenObjs = FindObjectsOfType<HideObject>();
        RevealingObjs = FindObjectsOfType<LookThroughObj>();
        RevealingObj = FindObjectOfType<LookThroughObj>();
    }

    // Update is called once per frame
    void Update()
    {
        for (int i = 0; i < HiddenObjs.Length; i++)
        {
            if (RevealingObj.AffectEnabled)
            {
                // Objects with other tags keep whatever layer number they last had.
                if (HiddenObjs[i].tag == TagType)
                {
                    HiddenObjs[i].LayerNumber = Seenlayers;
                }

            }
            else
            {
                if (HiddenObjs[i].tag == TagType)
                {
                    HiddenObjs[i].LayerNumber = 8;
                }

            }
        }
    }
}
