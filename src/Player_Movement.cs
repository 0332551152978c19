using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// CharacterController movement with walk/sprint easing, a coroutine jump driven by an animation
/// curve, extra downward force on slopes, and a respawn below y = -4.
/// </summary>
public class Player_Movement : MonoBehaviour
{
    public string HorizontalName;
    public string VerticalName;
    public string JumpName;
    public string SprintName;
    //the above is used for changing the button names without having to search up how to do it again remember
    private CharacterController ThePlayer;
    private float Speed;
    private bool Jumping;
    public AnimationCurve Jumpfalloff;
    public float JumpMultiplyer;
    public float DownwardSlopeForce;
    public float RayLength;
    public float WalkingSpeed;
    public float RunningSpeed;
    public float BuildupToRun;
    private Vector3 FMove;
    private Vector3 HMove;
    public GameObject SpawnPoint;

    // Start is called before the first frame update
    void Start()
    {
        ThePlayer = GetComponent<CharacterController>();
        // SpawnPoint must be assigned; it is also used for the fall reset.
        gameObject.transform.position = SpawnPoint.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        PlayerMovement();
        if (gameObject.transform.position.y < -4)
        {
            gameObject.transform.position = SpawnPoint.transform.position;
        }
    }

    void PlayerMovement()
    {
        float vert = Input.GetAxis(VerticalName);
        float hort = Input.GetAxis(HorizontalName);

        FMove = transform.forward * vert;
        HMove = transform.right * hort;

        // The combined input is clamped to length 1 so diagonal movement is not faster. SimpleMove
        // applies gravity itself, and its speed is in units per second; while jumping, JumpingEvent
        // moves the player sideways, so only gravity is applied here.
        ThePlayer.SimpleMove(Jumping ? Vector3.zero : Vector3.ClampMagnitude(FMove + HMove, 1) * Speed);
        jumpingfunction();
        if (vert != 0 || hort != 0)
        {
            if (onslope())
            {
                // Pushes the player down onto slopes so walking downhill does not bounce; the push
                // is height/2 × DownwardSlopeForce per second.
                ThePlayer.Move(Vector3.down * ThePlayer.height / 2 * DownwardSlopeForce * Time.deltaTime);
            }
        }
        MovementSpeed();
    }
    void jumpingfunction()
    {
        if (Input.GetButtonDown(JumpName) && !Jumping)
        {
            ThePlayer.SimpleMove(Vector3.zero);
            Jumping = true;
            StartCoroutine(JumpingEvent());
        }
    }

    IEnumerator JumpingEvent()
    {
        // Raised during the jump so the controller can move up steep surfaces while airborne, then
        // set back to 45 afterwards.
        ThePlayer.slopeLimit = 90f;

        float Airtime = 0;
        do
        {
            // Airtime is the curve's x value in seconds, so the curve's length sets how long the
            // jump keeps lifting.
            float JumpF = Jumpfalloff.Evaluate(Airtime);
            ThePlayer.Move(Vector3.up * JumpF * JumpMultiplyer * Time.deltaTime);
            ThePlayer.Move(Vector3.ClampMagnitude(FMove + HMove, 1) * Speed * Time.deltaTime);
            Airtime += Time.deltaTime;
            yield return null;
        } while (!ThePlayer.isGrounded && (ThePlayer.collisionFlags & CollisionFlags.Above) == 0);

        Jumping = false;
        ThePlayer.slopeLimit = 45f;
    }

    bool onslope()
    {
        if (Jumping)
        {
            return false;
        }

        RaycastHit hit;
        // Ray length is half the controller height times RayLength, e.g. height 2 and RayLength
        // 1.5 gives 1.5 units.
        if(Physics.Raycast(transform.position, Vector3.down, out hit, ThePlayer.height / 2 * RayLength))
        {
            // Exact vector comparison, so any tilt in the ground normal counts as a slope.
            if (hit.normal != Vector3.up)
            {
                return true;
            }
        }
        return false;

    }

    void MovementSpeed()
    {
        if (Input.GetButton(SprintName))
        {
            // Eases toward the target at rate deltaTime × BuildupToRun; e.g. at 60 fps with rate
            // 6, it closes about 10% of the gap each frame.
            Speed = Mathf.Lerp(Speed, RunningSpeed, Time.deltaTime * BuildupToRun);
        }

        else
        {
            Speed = Mathf.Lerp(Speed, WalkingSpeed, Time.deltaTime * BuildupToRun);
        }
    }


}
