using UnityEngine;

/// <summary>
/// Sends its digit to BombCodeInput once for each frame Activated is set, then clears the flag.
/// </summary>
public class PhysicalButtonBehaviour : MonoBehaviour
{
    public bool Activated;
    private BombCodeInput BombInputManager;
    public int valuetoadd;
    // Start is called before the first frame update
    void Start()
    {
        Activated = false;
        BombInputManager = FindObjectOfType<BombCodeInput>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Activated)
        {
            Debug.Log(gameObject.name);
            BombInputManager.insertNewNumber(valuetoadd);
            // Cleared right after sending, so each activation enters exactly one digit.
            Activated = false;
        }
    }
}
