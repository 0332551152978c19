using UnityEngine;

/// <summary>
/// Mouse look: pitch on this transform, yaw on PlayerBody, with pitch tracked separately in XClamp
/// and capped at plus or minus 90 degrees.
/// </summary>
public class Player_Look : MonoBehaviour
{
    public string MouseXName;
    public string MouseYName;
    public float Sensitivity;
    private float XClamp;
    [SerializeField]
    private Transform PlayerBody;
    public bool AllowLook;

    //this is for debugging the targeting
    void OnDrawGizmosSelected()
    {
        Camera cam = GetComponent<Camera>();

        Vector3 worldPosition = cam.ViewportToWorldPoint(new Vector3(1.0f, 1.0f, cam.nearClipPlane));
        Gizmos.color = Color.yellow;
        Gizmos.DrawSphere(worldPosition, 0.1f);

    }

    // Start is called before the first frame update
    void Start()
    {
        AllowLook = true;
        Cursor.lockState = CursorLockMode.Locked;
        XClamp = 0f;
    }

    // Update is called once per frame
    void Update()
    {
        if(AllowLook == true)
        {
            RotateCamera();
        }
    }

    void RotateCamera()
    {
        // The mouse axes are already this frame's movement, so Sensitivity is in degrees per axis
        // unit; scaled by timeScale so look freezes at timeScale 0.
        float MouseX = Input.GetAxis(MouseXName) * Sensitivity * Time.timeScale;
        float MouseY = Input.GetAxis(MouseYName) * Sensitivity * Time.timeScale;

        XClamp += MouseY;

        // When the limit is passed, the pitch is snapped to the exact Euler angle and this frame's
        // pitch rotation is dropped. 270 faces straight up because Rotate uses Vector3.left.
        if (XClamp > 90)
        {
            XClamp = 90;
            MouseY = 0;
            ClampRotation(270);
        }
        else if (XClamp < -90)
        {
            XClamp = -90;
            MouseY = 0;
            ClampRotation(90);
        }

        transform.Rotate(Vector3.left * (MouseY));
        PlayerBody.Rotate(Vector3.up * (MouseX));
    }

    void ClampRotation(float value)
    {
        Vector3 eulerRotation = transform.eulerAngles;
        eulerRotation.x = value;
        transform.eulerAngles = eulerRotation;
    }

}
