using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Re-applies the tag and layer every frame, so SightManager changes LayerNumber and the object
/// follows on the next Update.
/// </summary>
public class HideObject : MonoBehaviour
{
    public string ObjTagType;
    public int LayerNumber;
    private SightManager Manager;

    // Start is called before the first frame update
    void Start()
    {
        Manager = FindObjectOfType<SightManager>();
    }

    // Update is called once per frame
    void Update()
    {
        gameObject.tag = ObjTagType;
        gameObject.layer = LayerNumber;
    }
}
