using UnityEngine;

/// <summary>
/// Frees and shows the cursor on the menu scene, because Player_Look locks and hides it during
/// play.
/// </summary>
public class MenuCursorFix : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Cursor.lockState = CursorLockMode.Confined;
        Cursor.visible = true;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
